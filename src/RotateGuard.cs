/*
 * Turns a guard toward a target rotation by raising an animator turn state and interpolating the
 * transform by that state's normalized time. RotateLeft and RotateRight store speed, target,
 * direction and the look flag, then enable the component. OnEnable captures the start rotation,
 * applies the turn speed and starts the coroutine. The coroutine can first wait for LineUp, then
 * sets the turn bool and the optional look animation, and lerps every frame until the turn clip
 * finishes. Completion or AbortRotation clears the turn bools, raises OnComplete, stops the look
 * components and disables the component.
 */
using System.Collections;
using UnityEngine;

public class RotateGuard : BaseBehaviour, IRotatableAnimation, IOnComplete, IClearableEvents, IEnablable, IDebugable, IFreezeable
{
    private Transform tf;
    private Animator animator;
    private AnimateLeftLook animateLeftLook;
    private AnimateRightLook animateRightLook;
    private float speed;
    private Quaternion fromRotation;
    private Quaternion targetRotation;
    private bool animateLooks;
    private Direction turnDirection;
    private float masterSpeed = 1;
    private LineUp lineUp;
    public bool lineUpBeforeAnimatingLooks = false;
    public bool isDebugable = false;
    private AnimatorStateInfo animatorStateInfo;

    public event MonoAction OnComplete;

    public bool Frozen
    {
        get
        {
            // Frozen is true whenever masterSpeed is zero or below; the setter only ever stores 0
            // or 1.
            return masterSpeed > 0 ? false : true;
        }
        set
        {
            masterSpeed = value ? 0 : 1;
            // Applied at once so a running turn pauses or resumes, e.g. speed 2 frozen gives
            // TurnSpeed 0, unfrozen gives 2.
            animator.SetFloat(AnimatorHash.TurnSpeed, speed * masterSpeed);
        }
    }

    public bool Enabled
    {
        get
        {
            // The getter also reports true while the animator is still in a turn state, even after
            // the component itself was disabled.
            animatorStateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
            return base.enabled || animatorStateInfo.shortNameHash == AnimatorHash.TurnLeft || animatorStateInfo.shortNameHash == AnimatorHash.TurnRight;
        }
        set
        {
            base.enabled = value;
        }
    }

    public bool IsDebugable
    {
        get { return isDebugable; }
    }

    public string Identifier
    {
        get { return "<color=cyan>RotateGuard</color>"; }
    }

    #region MonoBehaviour callbacks

    private void Awake()
    {
        tf = transform;
        animator = GetComponentInChildren<Animator>();
        animateLeftLook = GetComponent<AnimateLeftLook>();
        animateRightLook = GetComponent<AnimateRightLook>();
        lineUp = GetComponent<LineUp>();
    }

    private void OnEnable()
    {
        fromRotation = tf.rotation;
        // OnEnable reads the fields stored by RotateLeft or RotateRight, and it runs only when the
        // component goes from disabled to enabled.
        animator.SetFloat(AnimatorHash.TurnSpeed, speed * masterSpeed);
        StartCoroutine(RotateRoutine());
    }

    private void OnDisable()
    {
        StopAllCoroutines();

        if (animator.IsHealthy())
        {
            animator.SetBool(AnimatorHash.TurnLeft, false);
            animator.SetBool(AnimatorHash.TurnRight, false);
        }
    }

    #endregion

    private IEnumerator RotateRoutine()
    {
        // LineUp is expected to disable itself when done; this component must have a LineUp when
        // both flags are set.
        if (animateLooks && lineUpBeforeAnimatingLooks)
        {
            lineUp.enabled = true;

            while (lineUp.enabled)
                yield return null;
        }

        EnableTurn();

        while (true)
        {
            // Yielding first gives the animator a frame to react to the turn bool set in
            // EnableTurn.
            yield return null;
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
            // Frames in a transition or outside both turn states are skipped, so normalizedTime
            // always belongs to a turn clip.
            if (ShouldIContinue(stateInfo))
                continue;

            // At normalizedTime 0.5 the guard sits halfway between the start and target rotations;
            // values past 1 are clamped by Lerp.
            tf.rotation = Quaternion.Lerp(fromRotation, targetRotation, stateInfo.normalizedTime);

            if (stateInfo.normalizedTime >= 1)
                break;
        }

        // One extra frame passes after the final rotation is applied before the end sequence runs.
        yield return null;
        EndOfRotateRoutine();
    }

    private void EndOfRotateRoutine()
    {
        if (animator.IsHealthy())
        {
            animator.SetBool(AnimatorHash.TurnLeft, false);
            animator.SetBool(AnimatorHash.TurnRight, false);
        }

        // Listeners run before the look components and this component are disabled.
        if (OnComplete != null)
            OnComplete();

        if (animateLeftLook)
            animateLeftLook.enabled = false;

        if (animateRightLook)
            animateRightLook.enabled = false;

        // Disabling runs OnDisable, which stops the coroutine and clears the turn bools again.
        base.enabled = false;
    }

    private void EnableTurn()
    {
        switch (turnDirection)
        {
            case Direction.Left:
                animator.SetBool(AnimatorHash.TurnLeft, true);

                // The angle in degrees still to turn is passed to the look animation.
                if (animateLooks)
                    animateLeftLook.Animate(Quaternion.Angle(tf.rotation, targetRotation));

                break;

            case Direction.Right:
                animator.SetBool(AnimatorHash.TurnRight, true);

                if (animateLooks)
                    animateRightLook.Animate(Quaternion.Angle(tf.rotation, targetRotation));

                break;
        }
    }

    private bool ShouldIContinue(AnimatorStateInfo animatorStateInfo)
    {
        // Because && binds tighter than ||, this returns true during any transition, or when the
        // state is neither TurnLeft nor TurnRight.
        return animator.IsInTransition(AnimatorSetup.LAYER_DEFAULT) || animatorStateInfo.shortNameHash != AnimatorHash.TurnLeft && animatorStateInfo.shortNameHash != AnimatorHash.TurnRight;
    }

    public void RotateLeft(float speed, Quaternion targetRotation, bool animateLooks)
    {
        this.speed = speed;
        this.targetRotation = targetRotation;
        turnDirection = Direction.Left;
        this.animateLooks = animateLooks;

        Enabled = true;
    }

    public void RotateRight(float speed, Quaternion targetRotation, bool animateLooks)
    {
        this.speed = speed;
        this.targetRotation = targetRotation;
        turnDirection = Direction.Right;
        this.animateLooks = animateLooks;

        Enabled = true;
    }

    public void ClearEvents()
    {
        OnComplete = null;
    }

    public void AbortRotation()
    {
        StopAllCoroutines();
        // Aborting uses the same end sequence, so OnComplete is raised here as well.
        EndOfRotateRoutine();
    }
}
