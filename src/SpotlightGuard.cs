/*
 * Places a sprite on the floor in front of a guard's head, facing the head's horizontal heading.
 * This runs every LateUpdate unless IsControlledExternally is set; an outside driver can then call
 * ForceUpdate or ApplyLastTransformation. The last position and rotation are cached so they can be
 * reapplied without recomputing.
 */
using UnityEngine;

public class SpotlightGuard : MonoBehaviour, ISpotlight, IUpdateable {
	public SpriteRenderer spriteRenderer;
	public Transform spriteTransform;
	public Transform headReference;

	public float floorOffset;
	public float forwardOffset;


	private Vector3 lastPosition;
	private Quaternion lastRotation;

	public LayerMask hitMask;
	private const string colliderTag = "fakeFloor";

	private bool isControlledExternally;

	public bool IsControlledExternally {
		get { return isControlledExternally; }
		set { isControlledExternally = value; }
	}

	private Plane plane = new Plane(Vector3.up, Vector3.zero);

	private void Awake () {
		
	}

	private void OnEnable() {
		spriteRenderer.SafeEnable();
	}

	private void LateUpdate() {
		if(isControlledExternally) {
			return;
		}
		Apply();
	}

	private void OnDisable() {
		spriteRenderer.SafeDisable();
	}

	private void Apply() {
		if(spriteRenderer == null || spriteTransform == null) {
			return;
		}
		// Falls back to fixed-height placement when no LevelSettings exists or physics placement
		// is turned off.
		if(Singleton<LevelSettings>.ExistsNoSearch) {
			if(Singleton<LevelSettings>.Instance.usePhysicsForGuardSpotlightRaycast) {
				SetPositionRealRaycast();
				SetRotation();
			}
			else {
				SetPositionHard();
				SetRotation();
			}
		}
		else {
			SetPositionHard();
			SetRotation();
		}
	}

	private void SetPositionRealRaycast() {
		lastPosition = headReference.position;
		Vector3 forward = headReference.forward;
		// Forward is flattened but not renormalised, so the offset shrinks as the head tilts. For
		// example, a head pitched 60 degrees has a horizontal forward of length 0.5, which halves
		// forwardOffset.
		forward.y = 0f;
		lastPosition.y = floorOffset;
		lastPosition += forward * forwardOffset;
		// The ray starts 3 units above the point and reaches 6 units down, so floors within 3
		// units either way are found. Trigger colliders are included.
		Ray ray = new Ray(lastPosition + ValueHash.Vector3Up * 3f, -ValueHash.Vector3Up);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 6f, hitMask, QueryTriggerInteraction.Collide)) {
			// Only hits tagged fakeFloor lift the sprite; any other hit leaves it at floorOffset.
			if(hit.transform.CompareTag(colliderTag)) {
				lastPosition.y = hit.point.y + floorOffset;
			}
		}
		spriteTransform.position = lastPosition;
	}

	private void SetPositionFakeRaycast() {
		Ray ray = new Ray(headReference.position, headReference.forward);
		float enter;
		if(plane.Raycast(ray, out enter)) {
			Vector3 hitPoint = ray.GetPoint(enter) + new Vector3(0f, floorOffset, 0f);
			spriteTransform.position = hitPoint;
		}
	}

	/// <summary>
	/// The same placement as the raycast path, but always at the fixed floorOffset height.
	/// </summary>
	private void SetPositionHard() {
		lastPosition = headReference.position;
		Vector3 forward = headReference.forward;
		forward.y = 0f;
		lastPosition.y = floorOffset;
		lastPosition += forward * forwardOffset;
		spriteTransform.position = lastPosition;
	}

	private void SetRotation() {
		Vector3 forward = headReference.forward;
		forward.y = 0f;
		lastRotation = Quaternion.LookRotation(forward);
		spriteTransform.rotation = lastRotation;
	}



	public void ForceUpdate() {
		Apply();
	}

	/// <summary>
	/// Reapplies the pose cached by the last Apply without reading the head again.
	/// </summary>
	public void ApplyLastTransformation() {
		spriteTransform.position = lastPosition;
		spriteTransform.rotation = lastRotation;
	}
}
