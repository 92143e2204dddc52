/*
 * Serializable settings for moving one transform toward targets. Initialize creates a "reference"
 * GameObject that copies tf's pose, scale and parent, stores its local Euler angles, and selects
 * the waypoint speed. The Use methods only switch targetSpeed between the preset speeds, and
 * Freeze sets it to 0. Subclasses read targetSpeed when they move tf.
 */
using System;
using UnityEngine;

[Serializable]
public class Look
{
    public Transform tf;
    public Axis affectedAxis;
    protected float currentSpeed;
    protected float targetSpeed;
    public float lineUpSpeed;
    public float waypointSpeed;
    public float pointOfInterestSpeed;
    public float spotSpeed;
    protected float currentSmoothDampVelocity;
    [ShowOnly]
    public bool lockedOnTarget;

    protected Transform root;
    protected Transform target;
    protected Transform reference;
    protected bool initialized;
    protected float xForward;
    protected Vector3 referenceForward;

    public SpeedBooster speedBooster;

    public virtual void Initialize(Transform root)
    {
        this.root = root;

        // Initialize must run before use, because reference is created here and subclasses rely on
        // it.
        reference = new GameObject(tf.name + " reference").transform;
        reference.position = tf.position;
        reference.rotation = tf.rotation;
        reference.parent = tf.parent;
        reference.localScale = tf.localScale;

        referenceForward = reference.localEulerAngles;

        initialized = true;

        UseWaypointSpeed();
    }

    public void UseWaypointSpeed()
    {
        targetSpeed = waypointSpeed;
    }

    public void UsePointOfInterestSpeed()
    {
        targetSpeed = pointOfInterestSpeed;
    }

    public void UseSpotSpeed()
    {
        targetSpeed = spotSpeed;
    }

    public void UseLineUpSpeed()
    {
        targetSpeed = lineUpSpeed;
    }

    public void Freeze()
    {
        targetSpeed = 0;
    }
}
