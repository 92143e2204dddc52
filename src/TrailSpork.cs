/*
 * Moves a marker along a Spork's vector path, starting from the segment and position the Spork is
 * at, then segment by segment at the Spork's speed, and fades out after the last segment. On the
 * first usable Update it copies the Spork's path index and starts partway into that segment; after
 * that it advances by frame time. Once past the end it waits for the trail's lifetime and then
 * disables itself, and OnDisable and OnEnable reset the flags so a reused instance starts again
 * from the Spork's current position.
 */
using UnityEngine;

public class TrailSpork : MonoBehaviour
{
    private Transform tf;
    private MeshRenderer meshRenderer;
    private TrailRenderer trailRenderer;
    private LookAtMainCamera lookAtMainCamera;

    public Spork spork;
    [ShowOnly][SerializeField] int index;
    private float time;

    private bool fadeOut;
    private float fadeOutCnt; // used for fading out the segment after movement
    private bool isStartPositionSet;
    

    void Awake()
    {
        this.tf = transform;
        this.meshRenderer = GetComponentInChildren<MeshRenderer>();
        this.trailRenderer = GetComponentInChildren<TrailRenderer>();
        this.lookAtMainCamera = GetComponentInChildren<LookAtMainCamera>();
    }

    void OnEnable()
    {
        this.fadeOutCnt = 0;
        this.isStartPositionSet = false;
    }

    void Update()
    {
        if (spork.VectorPath == null)
            return;

        // A path of fewer than two points has no segment, so the marker waits until one exists.
        if (spork.VectorPath.Count <= 1)
        {
            return;
        }

        // During fade-out the marker stays still; after trailRenderer.time seconds, the lifetime
        // of trail points, the component disables itself.
        if (fadeOut)
        {
            fadeOutCnt += Time.deltaTime;

            if (fadeOutCnt >= trailRenderer.time)
            {
                this.enabled = false;
            }

            return;
        }

        // Until the start has been placed, the index follows the Spork's index on every frame.
        if ( !isStartPositionSet )
            index = spork.PathIndex;
            

        // An index of -1, or of the last point, has no following segment to move along.
        if (index >= (spork.VectorPath.Count-1) || index < 0)
        {
            fadeOut = true;

            return;
        }

        Vector3 currentPosition = spork.VectorPath[index];
        Vector3 nextPosition = spork.VectorPath[index + 1];

        float distance = currentPosition.DistanceXZ(nextPosition);
        // The segment's travel time: distance divided by speed; for example, a distance of 4 at
        // speed 2 gives 2.
        float segmentLength = distance / spork.speed;

        if (!isStartPositionSet)
        {
            // Example: a distance of 4 at speed 2 gives segmentLength 2; with the Spork 1 unit
            // into the segment, the start time is 2 × 1/4 = 0.5 s, so factor begins at 0.25.
            this.time = CalculateStartFactor(segmentLength);
            ShowEverything();
            isStartPositionSet = true;
        }
        else
        {
            this.time += Time.deltaTime;
        }

        // InverseLerp clamps to 0..1, so time past segmentLength leaves the marker on
        // nextPosition; a zero-length segment gives factor 0 and is passed in the same frame.
        float factor = Mathf.InverseLerp(0f, segmentLength, time);


        Vector3 newPosition = Vector3.Lerp(currentPosition, nextPosition, factor);
        // The height is always the Spork's floorOffset, whatever the y of the path points.
        newPosition.y = spork.floorOffset;
        this.tf.position = newPosition;

        // Time over the segment end is dropped when time resets to 0, so each segment starts from
        // its own first point.
        if (time >= segmentLength)
        {
            this.index++;
            this.time = 0f;

            if (index >= (spork.VectorPath.Count-1) )
            {
                this.fadeOut = true;
            }
        }
    }

    void OnDisable()
    {
        this.meshRenderer.enabled = false;
        this.trailRenderer.enabled = false;
        this.lookAtMainCamera.enabled = false;
        // Clearing fadeOut here, together with OnEnable's resets, lets a pooled instance move
        // again after being re-enabled.
        this.fadeOut = false;
    }

    private float CalculateStartFactor(float segmentLength)
    {
        // The XZ distance from the segment's first point to the Spork's position, divided by the
        // segment's XZ length, is the fraction already covered; scaling by segmentLength turns it
        // into elapsed seconds.
        float tillPathPosition = spork.PathPosition.DistanceXZ(spork.VectorPath[spork.PathIndex]);
        float segmentTotal = spork.VectorPath[spork.PathIndex].DistanceXZ(spork.VectorPath[spork.PathIndex + 1]);
        float ratio = tillPathPosition / segmentTotal;

        return segmentLength * ratio;
    }

    private void ShowEverything()
    {
        this.meshRenderer.enabled = true;
        this.trailRenderer.enabled = true;
        this.lookAtMainCamera.enabled = true;
    }
}
