/*
 * Projects a light shape onto the scene by casting one ray per StartPoint child and using the hit
 * points as vertices of a grid mesh owned by a separately spawned MeshLight object. Awake
 * instantiates that light and gives it a fresh Mesh. Start maps the StartPoint children to a flat
 * ray order and has PlaneCreator build the grid. Update then recasts every ray each frame and
 * rewrites the mesh. Light, flicker and bounds calls are forwarded to the spawned MeshLight, and
 * StartPoint children are generated in the editor through the Create start points menu.
 */
using UnityEngine;

public class MeshProjector : MonoBehaviour, ILight, IFlicker, IGetBounds {

	public GameObject meshLightPrefab;
	
	Transform spawnedProjector;
	Transform tf;

	Transform[,] orderedRayTransforms;
	Transform[] rayTransforms;
	GameObject go;
	
	Renderer spotlightRenderer;
	MeshLight meshLight;

	/// <summary>
	/// Horizontal plane through the world origin (y = 0), used as the fallback surface in GetPoint.
	/// </summary>
	Plane plane = new Plane(Vector3.up, Vector3.zero);
	
	const int maxSegments = 20;

	Mesh mesh;
	
	[SerializeField]
	PlaneCreator planeCreator = new PlaneCreator();
	
	[Header("Static Settings")]
	[Range(1, 20)]
	public int uSegments;
	[Range(1, 20)]
	public int vSegments;

	public float uAngle;
	public float vAngle;

	public float startWidth;
	public float startHeight;
	
	[Header("Dynamic Settings")]
	public float maxRayLength;
	public float normalOffset;
	public LayerMask layerMask;

	public bool ignoreGaps;
	public bool ignoreInfra;
	
	[Header("Debug")]
	public bool[] isVisible;
	public bool drawEditorLine;
	public bool drawGizmos;
	
	[Header("Optimisation")]
	public bool fakeNormal;
	
	void Awake() {
		SpawnLight();
	}

	void Start () {
		Initialize();
		
		CreateMesh();
	}
	
	void OnEnable() {
		// Unity runs OnEnable before Start, so on first activation this call returns early through
		// the rayTransforms null check; on later re-enables it refreshes the mesh before the light
		// is shown.
		Update();
		meshLight.TurnOn();
	}

	void Update () {
		if (rayTransforms == null || planeCreator == null) return;

		Vector3 rayPosition;
		Vector3 rayOffset = Vector3.up;
		// With fakeNormal, every vertex is pulled back along the projector's own forward;
		// otherwise the loop uses each ray's forward, so the initial Vector3.up is always
		// replaced.
		if (fakeNormal) rayOffset = transform.forward * normalOffset;
		
		for (int i = 0; i < rayTransforms.Length; i++) {
			if (!fakeNormal) rayOffset = rayTransforms[i].forward * normalOffset;
			
			// Index i is both the ray index and the vertex index, so the rayTransforms order
			// decides which vertex each ray moves. A missed ray still writes its vertex, at
			// Vector3.zero, but is marked invisible.
			if (GetPoint(rayTransforms[i], rayOffset, out rayPosition)) {
				planeCreator.SetVertex(rayPosition, i);
				isVisible[i] = true;
			} else {
				planeCreator.SetVertex(rayPosition, i);
				isVisible[i] = false;
			}
		}

		for (int i = 0; i < isVisible.Length; i++) {
			if (isVisible[i]) planeCreator.ShowVertex(i);
		}
		
		for (int i = 0; i < isVisible.Length; i++) {
			if (!isVisible[i]) planeCreator.HideVertex(i);
		}

		mesh.Clear();
		mesh.vertices = planeCreator.Vertices;
		mesh.triangles = planeCreator.Triangles;
		mesh.uv = planeCreator.UV;
		mesh.normals = planeCreator.Normals;
	}
	
	void OnDisable() {
		meshLight.TurnOff();
	}
	
	void SpawnLight() {
		// Spawned at the origin with identity rotation and no parent, so the mesh's local space
		// lines up with world space (given a unit prefab scale) and the world hit points from
		// GetPoint can be used as vertices directly. The prefab must carry a MeshLight.
		GameObject go = Instantiate(meshLightPrefab, Vector3.zero, Quaternion.identity);

		mesh = new Mesh();
		
		go.AddComponent<MeshFilter>().mesh = mesh;
		
		meshLight = go.GetComponent<MeshLight>();
	}
	
	[ContextMenu("Create start points")]
	void CalculateStartPoints() {
		//Destroy previously generated rays
		StartPoint[] startPoints = GetComponentsInChildren<StartPoint>();
		for (int i = 0; i < startPoints.Length; i++) {
			DestroyImmediate(startPoints[i].gameObject);
		}
		
		Transform[,] childTransforms = new Transform[vSegments+1, uSegments+1];
		
		for (int i = vSegments; i >= 0; i--) {
			for (int j = 0; j <= uSegments; j++) {
				GameObject go = new GameObject(i + " " + j);
				go.AddComponent<StartPoint>();
				go.transform.parent = transform;
				childTransforms[i, j] = go.transform;
				go.transform.position = this.transform.position;
				go.GetComponent<StartPoint>().row = i;
				go.GetComponent<StartPoint>().col = j;
			}
		}
		
		// Positions span a startWidth by startHeight rectangle centred on the projector; for
		// example, startWidth 2 with uSegments 2 gives local x values of -1, 0 and 1.
		float x = startWidth/2f;
		float y = startHeight/2f;

		for (int i = 0; i <= vSegments; i++) {
			for (int j = 0; j <= uSegments; j++) {
				float y2 = Mathf.Lerp(-y, y, (float)i/vSegments);
				float x2 = Mathf.Lerp(-x, x, (float)j/uSegments);
				
				childTransforms[i, j].localPosition = new Vector3(x2, y2, 0);
			}
		}
		
		float aY = vAngle/2f;
		float aX = uAngle/2f;

		// Columns yaw from -uAngle/2 to +uAngle/2, and rows pitch from +vAngle/2 at row 0 to
		// -vAngle/2 at the top row; uAngle 60 with uSegments 2 gives column yaws of -30, 0 and 30
		// degrees.
		for (int i = 0; i <= vSegments; i++) {
			for (int j = 0; j <= uSegments; j++) {
				float x2 = Mathf.LerpAngle(-aX, aX, (float)j/uSegments);
				float y2 = Mathf.LerpAngle(aY, -aY, (float)i/vSegments);
				
				Quaternion r = Quaternion.Euler(y2, x2, 0);
				
				childTransforms[i, j].localRotation = r;
			}
		}
	}
	
	void Initialize() {
		// Places each StartPoint by its stored row and col rather than by child order, so the
		// children's row and col must fit the current segment counts.
		StartPoint[] startPoints = GetComponentsInChildren<StartPoint>();
		orderedRayTransforms = new Transform[vSegments+1, uSegments+1];
		rayTransforms = new Transform[(vSegments+1)*(uSegments+1)];
		
		for (int i = 0; i < startPoints.Length; i++) {
			int row = startPoints[i].row;
			int col = startPoints[i].col;
			
			orderedRayTransforms[row, col] = startPoints[i].transform;
		}
		
		int tIndex = 0;
		
		// Flattens the grid top row first; with uSegments = vSegments = 1 the order is [1,0],
		// [1,1], [0,0], [0,1].
		for (int i = vSegments; i >= 0; i--) {
			for (int j = 0; j <= uSegments; j++) {
				rayTransforms[tIndex++] = orderedRayTransforms[i, j];
			}
		}
	}
	
	void CreateMesh() {
		planeCreator.Build(uSegments, vSegments);
		
		mesh.Clear();
		
		mesh.vertices = planeCreator.Vertices;
		mesh.normals = planeCreator.Normals;
		mesh.uv = planeCreator.UV;
		mesh.triangles = planeCreator.Triangles;
		planeCreator.ApplyBaseUV();
		
		// isVisible is sized by vertex count, but Update indexes it by ray index, so PlaneCreator
		// must produce at least one vertex per ray.
		isVisible = new bool[planeCreator.Vertices.Length];
	}
	
	void MakeTestMesh() {
		planeCreator.MakeTestVertices(1f, 1f);
	}
	
	void MakeCornerMesh() {
		
	}
	
	/// <summary>
	/// Returns true with the surface point pulled back by offsetDirection. With ignoreInfra only
	/// the y = 0 plane is tested. Otherwise a physics raycast up to maxRayLength against layerMask
	/// comes first, and only when it misses and ignoreGaps is set does the ray fall back to the
	/// plane. Every miss yields Vector3.zero.
	/// </summary>
	bool GetPoint(Transform raycastTransform, Vector3 offsetDirection, out Vector3 vertexPosition) {
		Vector3 forward = raycastTransform.forward;
		Ray ray = new Ray(raycastTransform.position, forward);
		
		if (ignoreInfra) {
			float outDistance;
			if (plane.Raycast(ray, out outDistance)) {
				vertexPosition = ray.GetPoint(outDistance) - offsetDirection;
				if (drawEditorLine) Debug.DrawLine(raycastTransform.position, vertexPosition, Color.red);
				return true;
			} else {
				vertexPosition = Vector3.zero;
				return false;
			}
		} else {
			RaycastHit outHit;
			if (Physics.Raycast(ray, out outHit, maxRayLength, layerMask)) {
				if (drawEditorLine) Debug.DrawLine(raycastTransform.position, outHit.point, Color.blue);
				vertexPosition = outHit.point - offsetDirection;
				
				return true;
				
			} else if (ignoreGaps) {
				float outDistance;
				if (plane.Raycast(ray, out outDistance)) {
					vertexPosition = ray.GetPoint(outDistance) - offsetDirection;
					if (drawEditorLine) Debug.DrawLine(raycastTransform.position, vertexPosition, Color.red);
					return true;
				} else {
					vertexPosition = Vector3.zero;
					return false;
				}
			} else {
				vertexPosition = Vector3.zero;
				return false;
			}
		}
	}
	
	public void FlipUV(bool flip) {
		if (flip) planeCreator.ApplyFlippedUV();
		else planeCreator.ApplyBaseUV();
	}
	
	[ContextMenu("Turn On")]
	public void TurnOn() {
		meshLight.TurnOn();
	}

	[ContextMenu("Turn Off")]
	public void TurnOff() {
		meshLight.TurnOff();
	}
	
	public void TurnOnFlicker() {
		meshLight.TurnOnFlicker();
	}
	
	public void TurnOffFlicker() {
		meshLight.TurnOffFlicker();
	}
	
	public Bounds GetBounds() {
		return meshLight.GetBounds();
	}
}
