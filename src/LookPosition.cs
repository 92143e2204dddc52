/*
 * Moves tf along its local Z axis so it sits at a target's distance from a reference point at
 * local Z 0. For Axis.Z, ModifyPosition casts a ray toward the target. When an obstacle on rayMask
 * is hit and enforce is false, tf jumps to the obstacle's distance. Otherwise tf is smoothed
 * toward the target's distance at up to currentSpeed and counts as locked within 0.3. Both results
 * are clamped to minDistance..maxDistance. For Axis.X and Axis.Y, ModifyPosition changes nothing
 * and returns the current lockedOnTarget. The Transform, Target and distance overloads feed the
 * Vector3 version.
 */
using System;
using UnityEngine;

[Serializable]
public class LookPosition : Look
{
    public float baseDistance;
    public float minDistance;
    public float maxDistance;

    [HideInInspector] public Vector3 debugMyDirection;
    Ray ray;
    public LayerMask rayMask;

    public override void Initialize(Transform root)
    {
        this.root = root;

        reference = new GameObject(tf.name + " reference").transform;
        reference.position = tf.position;
        reference.rotation = tf.rotation;
        reference.localScale = tf.localScale;
        reference.parent = tf.parent;

        referenceForward = reference.localEulerAngles;

        initialized = true;

        // The reference is moved to local Z 0 so that tf's local Z acts as its distance from the
        // reference.
        reference.SetLocalZ(0f);

        UseWaypointSpeed();

        ray.origin = root.position;
    }

    public bool ModifyPosition(Vector3 target, bool enforce)
    {
        // Vector3.zero is treated as having no target, so a target exactly at the world origin is
        // ignored.
        if(!initialized || target == Vector3.zero)
            return false;

        // The reference's scale is forced to one on every call so that InverseTransformPoint gives
        // unscaled distances.
        reference.localScale = Vector3.one;

        Vector3 startPosition = reference.position;
        Vector3 endPosition = target;

        // The direction and distance are taken before the heights are zeroed, so the ray travels
        // in 3D while localDistance is measured flat.
        Vector3 direction = (endPosition - startPosition).normalized;

        float distance = Vector3.Distance(endPosition, startPosition);

        startPosition.y = 0;
        endPosition.y = 0;

        // Copied on every call, so after Freeze the smoothing max speed is 0 and tf stops moving.
        currentSpeed = targetSpeed;

        switch (affectedAxis)
        {
            case Axis.X:
                break;
            case Axis.Y:
                break;
            case Axis.Z:
                startPosition = reference.InverseTransformPoint(startPosition);
                endPosition = reference.InverseTransformPoint(endPosition);

                startPosition.y = 0;
                endPosition.y = 0;

                float localDistance = 0f;

                ray.origin = reference.position;
                ray.direction = direction;

                RaycastHit hit;

                var newDistance = 0f;

                Debug.DrawLine(ray.origin, ray.origin + direction * distance, Color.blue);

                // The non-short-circuit & always runs the raycast. With enforce true, obstacles
                // are ignored and the smoothing branch runs.
                if(Physics.Raycast(ray, out hit, distance, rayMask) & enforce == false)
                {
                    endPosition = reference.InverseTransformPoint(hit.point);
                    endPosition.y = 0;

                    localDistance = Vector3.Distance(endPosition, startPosition);
                    newDistance = localDistance;

                    Debug.DrawLine(ray.origin, hit.point, Color.red);

                    // For example, an obstacle 0.4 away with minDistance 1 and maxDistance 10
                    // places tf at 1.
                    newDistance = Mathf.Clamp(newDistance, minDistance, maxDistance);

                    tf.SetLocalZ(newDistance);

                    lockedOnTarget = false;
                }
                else
                {
                    localDistance = Vector3.Distance(endPosition, startPosition);

                    // A smooth time of 0.01 means the motion is limited mostly by currentSpeed on
                    // GuardTime.deltaTime.
                    newDistance = Mathf.SmoothDamp(tf.localPosition.z, localDistance, ref currentSmoothDampVelocity, 0.01f, currentSpeed, GuardTime.deltaTime);

                    newDistance = Mathf.Clamp(newDistance, minDistance, maxDistance);

                    tf.SetLocalZ(newDistance);

                    // For example, a local Z of 4.8 against a target distance of 5 counts as
                    // locked.
                    if(Mathf.Abs(tf.localPosition.z - localDistance) < 0.3f)
                    {
                        lockedOnTarget = true;
                    }
                    else
                    {
                        lockedOnTarget = false;
                    }
                }

                break;
        }

        return lockedOnTarget;
    }

    public bool ModifyPosition(Transform target, bool enforce)
    {
        if(!initialized || !target)
            return false;

        return ModifyPosition(target.position, enforce);
    }

    public bool ModifyPosition(Target target, bool enforce)
    {
        if(!initialized || !target)
            return false;

        return ModifyPosition(target.position, enforce);
    }

    public bool LookWithBaseDistance()
    {
        if(!initialized)
            return false;

        return LookWithDistance(baseDistance, true);
    }

    public bool LookWithDistance(float distance, bool enforce)
    {
        // Projects a point distance units along the reference's forward direction;
        // LookWithBaseDistance passes enforce true, so obstacles do not shorten it.
        return ModifyPosition(reference.position + reference.forward * distance, enforce);
    }
}
