/*
 * Drives head and shoulder yaw from two animation curves while the animator's default layer sits
 * in a TurnLeft or TurnRight state and is not blending. Animate stores the peak angles and enables
 * the component. OnEnable then starts a per-frame coroutine that samples each curve at the state's
 * normalized time and scales it by its peak. It passes the result to the head and shoulder
 * components and disables the component once the state has played through. OnDisable stops the
 * coroutine, so each later Animate call starts a fresh loop.
 */
using UnityEngine;
using System.Collections;

public class AnimateLeftLook : BaseBehaviour
{
    public AnimationCurve headCurve;
    public AnimationCurve shoulderCurve;
    /// <summary>
    /// Passed to LookAt only when enforce is off; with enforce on, the angle goes with a true flag
    /// instead.
    /// </summary>
    public float smoothSpeed;
    public bool enforce;

    private HeadLeftRight headLeftRight;
    private ShoulderLeftRight shoulderLeftRight;
    private Animator animator;
    private float maxHeadAngle;
    private float maxShoulderAngle;

    private void Awake()
    {
        this.animator = GetComponentInChildren<Animator>();
        this.headLeftRight = GetComponent<HeadLeftRight>();
        this.shoulderLeftRight = GetComponent<ShoulderLeftRight>();
    }

    private void OnEnable()
    {
        StartCoroutine(AnimateRoutine());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// True means skip this frame: the default layer is mid-transition, or its current state is
    /// neither turn state, so no angle is sent.
    /// </summary>
    private bool ShouldIContinue(AnimatorStateInfo animatorStateInfo)
    {
        return this.animator.IsInTransition(AnimatorSetup.LAYER_DEFAULT) || !(animatorStateInfo.shortNameHash == AnimatorHash.TurnLeft || animatorStateInfo.shortNameHash == AnimatorHash.TurnRight);
    }

    private IEnumerator AnimateRoutine()
    {
        float headAngle = 0f;
        float shoulderAngle = 0f;
        while (true)
        {
            // Yielding first means nothing is sampled in the frame of enabling, which lets Animate
            // store its peaks after setting enabled.
            yield return null;
            AnimatorStateInfo animatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
            if (ShouldIContinue(animatorStateInfo))
                continue;

            // Example: curve value 0.5 at this time with maxHeadAngle 40 gives a 20 degree head
            // angle.
            headAngle = this.headCurve.Evaluate(animatorStateInfo.normalizedTime) * this.maxHeadAngle;
            shoulderAngle = this.shoulderCurve.Evaluate(animatorStateInfo.normalizedTime) * this.maxShoulderAngle;
			
            if(!this.enforce)
            {
                this.headLeftRight.LookAt(headAngle, this.smoothSpeed);
                this.shoulderLeftRight.LookAt(shoulderAngle, this.smoothSpeed);
            }
            else
            {
                this.headLeftRight.LookAt(headAngle, true);
                this.shoulderLeftRight.LookAt(shoulderAngle, true);
            }

            // normalizedTime counts completed loops, so 1 or more means the turn state has played
            // once; disabling runs OnDisable, which stops this loop.
            if (animatorStateInfo.normalizedTime >= 1f)
            {
                enabled = false;
                break;
            }
        }
    }

    /// <summary>
    /// Each peak is clamped to 0 up to the larger absolute bound of that part's constraint. For
    /// example, constraint -30..50 with maxAngle 70 gives 50, and a negative maxAngle gives 0. If
    /// the component is already enabled, the running loop simply picks up the new peaks.
    /// </summary>
    public void Animate(float maxAngle)
    {
        this.enabled = true;
        this.maxHeadAngle = Mathf.Clamp(maxAngle, 0f, Mathf.Max(Mathf.Abs(headLeftRight.angleConstraint.min), Mathf.Abs(headLeftRight.angleConstraint.max)));
        this.maxShoulderAngle = Mathf.Clamp(maxAngle, 0f, Mathf.Max(Mathf.Abs(shoulderLeftRight.angleConstraint.min), Mathf.Abs(shoulderLeftRight.angleConstraint.max)));
    }
}
