/*
 * Draws a curved line between two transforms with a LineRenderer and recomputes it every frame, in
 * edit mode as well as play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SlerpTest : MonoBehaviour {
    public Transform start;
    public Transform end;
    public Transform center;

    private LineRenderer lineRenderer;

    public int points = 20;
    [Range(-50.0f, 50.0f)]
    public float amplitude = 10.0f;


    void Awake() {
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

        if (start == null || end == null || lineRenderer == null) {
            return;
        }

        lineRenderer.numPositions = points + 1;

        Vector3 mid = Vector3.Lerp(start.position, end.position, 0.5f);
        // The control point lies amplitude units from the midpoint, along the start-to-end
        // direction turned 90 degrees about ValueHash.Vector3Up, and a negative amplitude bends
        // the curve the other way.
        Vector3 midDir = (Quaternion.AngleAxis(90.0f, ValueHash.Vector3Up)) * (end.position - mid).normalized;

        Vector3 point1 = mid + midDir * amplitude;

        // i runs up to and including points, which gives points+1 samples from t=0 to t=1, so with
        // 20 points t steps by 0.05.
        for (int i = 0; i <= points; i++) {

            Vector3 pos = Mathm.QuadraticBezier(start.position, point1, end.position, (float)i / (float)points);

            lineRenderer.SetPosition(i, pos);
        }
	}
}
