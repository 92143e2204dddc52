/*
 * Drives head and shoulder yaw from two curves during the animator's turn states, scaled by peaks
 * set in Animate. On enabling, it first switches off the head and shoulder look components, then
 * starts a per-frame coroutine. The coroutine samples both curves at the state's normalized time
 * and sends the angles to those components. It disables this component once the state has played
 * through, and OnDisable stops the coroutine.
 */
using UnityEngine;
using System.Collections;

public class AnimateRightLook : BaseBehaviour
{
    public AnimationCurve headCurve;
    public AnimationCurve shoulderCurve;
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
        // Both look components are disabled before the routine starts, while LookAt is still
        // called on them each frame; nothing in this class turns them back on.
        this.headLeftRight.enabled = false;
        this.shoulderLeftRight.enabled = false;
        StartCoroutine(AnimateRoutine());
    }

    private bool ShouldIContinue(AnimatorStateInfo animatorStateInfo)
    {
        // True skips the frame: the default layer is blending, or the current state is not
        // TurnLeft or TurnRight.
        return this.animator.IsInTransition(AnimatorSetup.LAYER_DEFAULT) || !(animatorStateInfo.shortNameHash == AnimatorHash.TurnLeft || animatorStateInfo.shortNameHash == AnimatorHash.TurnRight);
    }

    private IEnumerator AnimateRoutine()
    {
        float headAngle = 0f;
        float shoulderAngle = 0f;
        while (true)
        {
            // The first yield delays sampling by a frame, so peaks written by Animate after
            // enabling are already in place.
            yield return null;
            AnimatorStateInfo animatorStateInfo = this.animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
            if (ShouldIContinue(animatorStateInfo))
                continue;

            // Example: curve value 0.25 with maxHeadAngle 60 gives 15 degrees.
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

            // At normalizedTime 1 or more the state has completed one pass; disabling ends the
            // loop through OnDisable.
            if (animatorStateInfo.normalizedTime >= 1f)
            {
                enabled = false;
                break;
            }
        }
    }

    /// <summary>
    /// Enables first, then clamps maxAngle to 0 up to each part's largest absolute constraint
    /// bound. For example, bounds -45..20 with maxAngle 50 give 45.
    /// </summary>
    public void Animate(float maxAngle)
    {
        this.enabled = true;
        this.maxHeadAngle = Mathf.Clamp(maxAngle, 0f, Mathf.Max(Mathf.Abs(headLeftRight.angleConstraint.min), Mathf.Abs(headLeftRight.angleConstraint.max)));
        this.maxShoulderAngle = Mathf.Clamp(maxAngle, 0f, Mathf.Max(Mathf.Abs(shoulderLeftRight.angleConstraint.min), Mathf.Abs(shoulderLeftRight.angleConstraint.max)));
    }
}
