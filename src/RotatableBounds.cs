/*
 * Takes a rotated ground rectangle from this transform's position, rotation and x/z scale, and
 * registers it with LimitPositionCamera as main or partial bounds. ClosestPointOnBounds clamps
 * points into a copy of the rectangle shrunk by half the camera view, and those shrunk corners
 * exist only after SetCameraValues. ContainsOnWorldBounds tests the unshrunk rectangle, or
 * proximityObject's rectangle when that is set.
 */
using UnityEngine;

public class RotatableBounds : Singleton<RotatableBounds> {
    private Transform tf;
    public bool useDebug;

    [Range(0, 5)]
    public float smoothTime = 0.8f;
    [Range(0, 5)]
    public float duration = 2;

    private Vector3 center;

    //Top Left 0, Top Right 1, Bottom Right 2, Bottom Left 3
    private Vector3[] corners = new Vector3[4];
    private Vector3[] correctedCorners = new Vector3[4];
    private Vector3[] proximityCheckCorners = new Vector3[4];

    //These two are to check for validity on the following sides:
    //0 = 1st corner - 2nd corner (Top)
    //1 = 2nd corner - 3rd corner (Right)
    //2 = 3rd corner - 4th corner (Bottom)
    //3 = 4th corner - 1st corner (Left)
    private float[] dotProducts = new float[4];

    public Transform proximityObject;
    public Transform testTarget;

    private float cameraWidth;
    private float cameraHeight;

    public enum BoundsType {
        Main,
        Partial
    };

    public BoundsType boundsType;

    private int debugP0;
    private int debugP1;

    void Awake() {
        tf = transform;

        center = tf.position;
        corners = new Vector3[4];
        correctedCorners = new Vector3[4];
        proximityCheckCorners = new Vector3[4];
        dotProducts = new float[4];
        // Each corner is center ± half the z scale along forward ± half the x scale along right,
        // in the order top left, top right, bottom right, bottom left that the edge checks rely
        // on.
        corners[0] = center + tf.forward * tf.localScale.z / 2 - tf.right * tf.localScale.x / 2;
        corners[1] = center + tf.forward * tf.localScale.z / 2 + tf.right * tf.localScale.x / 2;
        corners[2] = center - tf.forward * tf.localScale.z / 2 + tf.right * tf.localScale.x / 2;
        corners[3] = center - tf.forward * tf.localScale.z / 2 - tf.right * tf.localScale.x / 2;

        if(proximityObject != null) {
            center = proximityObject.position;
            proximityCheckCorners[0] = center + proximityObject.forward * proximityObject.localScale.z / 2 - proximityObject.right * proximityObject.localScale.x / 2;
            proximityCheckCorners[1] = center + proximityObject.forward * proximityObject.localScale.z / 2 + proximityObject.right * proximityObject.localScale.x / 2;
            proximityCheckCorners[2] = center - proximityObject.forward * proximityObject.localScale.z / 2 + proximityObject.right * proximityObject.localScale.x / 2;
            proximityCheckCorners[3] = center - proximityObject.forward * proximityObject.localScale.z / 2 - proximityObject.right * proximityObject.localScale.x / 2;
        }

        for(int i = 0; i < corners.Length; i++) {
            // Only these corners are flattened to y 0; ContainsOnWorldBounds flattens the point to
            // match.
            corners[i].y = 0;
        }
	}

    void Start() {
        // Start runs after this object's Awake, so the corners exist before LimitPositionCamera
        // receives it.
        if(boundsType == BoundsType.Main) {
            Singleton<LimitPositionCamera>.Instance.SetMainBounds(this);
        }
        else {
            Singleton<LimitPositionCamera>.Instance.AddPartialBounds(this);
        }
    }

    private bool Contains(Vector3[] corners, Vector3 point) {
        // The point is inside only when its projections on the top and left edges, measured from
        // corner 0, fall strictly between 0 and each squared edge length, so points on an edge
        // count as outside. Take corners 0 (0,0,1), 1 (1,0,1), 3 (0,0,0) and point (0.5,0,0.5):
        // both dots are 0.5 and both squared lengths are 1.
        float dotCheck1 = Vector3.Dot(corners[0] - point, corners[0] - corners[1]);
        float normalCheck1 = Vector3.Dot(corners[0] - corners[1], corners[0] - corners[1]);

        float dotCheck2 = Vector3.Dot(corners[0] - point, corners[0] - corners[3]);
        float normalCheck2 = Vector3.Dot(corners[0] - corners[3], corners[0] - corners[3]);

        return 0 < dotCheck1 && dotCheck1 < normalCheck1 && 0 < dotCheck2 && dotCheck2 < normalCheck2;
    }

    private void RecalculateCorrectedCorners() {
        // Each corner moves inward by half the camera width along right and half the camera height
        // along forward, so a camera centred in the shrunk rectangle keeps its view inside the
        // original.
        correctedCorners[0] = corners[0] + tf.right * cameraWidth / 2 - tf.forward * cameraHeight / 2;
        correctedCorners[1] = corners[1] - tf.right * cameraWidth / 2 - tf.forward * cameraHeight / 2;
        correctedCorners[2] = corners[2] - tf.right * cameraWidth / 2 + tf.forward * cameraHeight / 2;
        correctedCorners[3] = corners[3] + tf.right * cameraWidth / 2 + tf.forward * cameraHeight / 2;
    }

    //Used by the camera so that we know the cameraField and can also correct the corners.
    public void SetCameraValues(float width, float height) {
        // The stored size starts at 0,0 and the corrected corners at the origin, so nothing is
        // computed until a different size arrives.
        if(!Mathf.Approximately(cameraWidth, width) || !Mathf.Approximately(cameraHeight, height)) {
            cameraWidth = width;
            cameraHeight = height;
            RecalculateCorrectedCorners();
        }
    }

    private Vector3 closestPointOnBoundsDebug;

    public Vector3 ClosestPointOnBounds(Vector3 point) {
        if(Contains(correctedCorners, point)) {
            return point;
        }
        //There should be only two negative dots if the point is not within the given rotated rect. The point laying just on one of the collideable areas reads as 0.
        int p0 = -1;
        int p1 = -1;

        // A dot is negative when the point lies before the start of that edge along its direction.
        // With corners (0,1), (1,1), (1,0), (0,0) in x,z, point (0.5,2) makes only dot 1 negative,
        // and (-1,2) makes dots 0 and 1 negative.
        dotProducts[0] = Vector3.Dot(correctedCorners[1] - correctedCorners[0], point - correctedCorners[0]);
        dotProducts[1] = Vector3.Dot(correctedCorners[2] - correctedCorners[1], point - correctedCorners[1]);
        dotProducts[2] = Vector3.Dot(correctedCorners[3] - correctedCorners[2], point - correctedCorners[2]);
        dotProducts[3] = Vector3.Dot(correctedCorners[0] - correctedCorners[3], point - correctedCorners[3]);
        

        for(int i = 0; i < dotProducts.Length; i++) {
            if(dotProducts[i] < 0) {
                if(p0 == -1) {
                    p0 = i;
                }
                else if(p1 == -1) {
                    p1 = i;
                }
            }
        }

        debugP0 = p0;
        debugP1 = p1;
        Vector3 cornerA = ValueHash.Vector3Zero;
        Vector3 cornerB = ValueHash.Vector3Zero;

        Vector3 closestPointOnBounds = ValueHash.Vector3Zero;

        // Two negatives put the point beyond a corner. For (-1,2), corner 0 is at squared distance
        // 2 and corner 1 at 5, so corner 0 is returned.
        if(p0 != -1 && p1 != -1) {
            float sqrDistanceToCorner0 = Vector3.SqrMagnitude(point - correctedCorners[p0]);
            float sqrDistanceToCorner1 = Vector3.SqrMagnitude(point - correctedCorners[p1]);
            if(sqrDistanceToCorner0 < sqrDistanceToCorner1) {
                //Corner 0 is closest.
                closestPointOnBounds = correctedCorners[p0];
            }
            else {
                //Corner 1 is closest.
                closestPointOnBounds = correctedCorners[p1];
            }
        }
        else {
            // A single negative at index p0 means the point lies outside the edge from cornerA to
            // cornerB, and cornerB is correctedCorners[p0]. The offset from cornerB is projected
            // onto that edge and added to it. For (0.5,2), p0 is 1, (-0.5,1) projects to (-0.5,0),
            // and the result is (0.5,1).
            if(p0 != -1 && p1 == -1) {
                if(p0 == 0) {
                    p1 = 3;

                    cornerA = correctedCorners[3];
                    cornerB = correctedCorners[0];
                } else if(p0 == 1) {
                    p1 = 0;

                    cornerA = correctedCorners[0];
                    cornerB = correctedCorners[1];
                } else if(p0 == 2) {
                    p1 = 1;

                    cornerA = correctedCorners[1];
                    cornerB = correctedCorners[2];
                } else if(p0 == 3) {
                    p1 = 2;

                    cornerA = correctedCorners[2];
                    cornerB = correctedCorners[3];
                }

                Vector3 projectedVector = Vector3.Project(point - cornerB, (cornerB - cornerA).normalized);

                closestPointOnBounds = correctedCorners[p0] + projectedVector;
            }
            else {
                // Points lying exactly on an edge, which Contains rejects, can reach this case,
                // and they are returned unchanged.
                return point;
            }
        }
        closestPointOnBoundsDebug = closestPointOnBounds;
        return closestPointOnBounds;
    }

    public bool ContainsOnWorldBounds(Vector3 point) {
        point.y = 0;
        if(proximityObject != null) {
            return Contains(proximityCheckCorners, point);
        }

        return Contains(corners, point);
    }
}
