/*
 * Runs a one-shot turn-around for a guard. TurnAround(speed) stores the speed and enables the
 * component, and OnEnable passes that speed to the animator and starts FSM. FSM waits for LineUp
 * to finish, idles, plays the turn animation while shaping head pitch from a curve, and then faces
 * the transform the other way and disables itself. While the sequence runs the spotlight is under
 * external control, and OnDisable hands it back and restores the head constraints.
 */
using UnityEngine;
using System.Collections;

public class TurnAroundGuard : BaseBehaviour, ITurnAround, IClearableEvents, IDebugable
{
	/// <summary>
	/// Also true while the default layer is still in the TurnAround state, so callers see the guard
	/// as busy until that animation state is left.
	/// </summary>
	public bool Enabled {
		get {
			animatorStateInfo = animator.GetCurrentAnimatorStateInfo (AnimatorSetup.LAYER_DEFAULT);
			return enabled || animatorStateInfo.shortNameHash == AnimatorHash.TurnAround;
		}
	}

	public string Identifier {
		get {
			return "<color=cyan>TurnAroundGuard</color>";
		}
	}

	public bool IsDebugable {
		get {
			return isDebugable;
		}
	}

	private IDebug iDebug;
	private Animator animator;
	private Transform tf;
	private HeadUpDown headUpDown;
	private HeadLeftRight headLeftRight;
	private ShoulderLeftRight shoulderLeftRight;
	private AnimatorStateInfo animatorStateInfo;
	private ISpotlight iSpotlight;
	private LineUp lineUp;
	private float turnAroundSpeed;

	public bool isDebugable;

	public AnimationCurve headUpDownAnimation;
	public float flipUVatNormalizedTime;
	public float idleBeforeTurnAround;

	private void Awake ()
	{
		tf = transform;
		iDebug = GetComponent<IDebug> ();
		lineUp = GetComponent<LineUp> ();
		animator = GetComponentInChildren<Animator> ();
		headUpDown = GetComponent<HeadUpDown> ();
		headLeftRight = GetComponent<HeadLeftRight> ();
		shoulderLeftRight = GetComponent<ShoulderLeftRight> ();
		iSpotlight = GetComponentInChildren<ISpotlight> ();
	}

	private void OnEnable ()
	{
		headUpDown.enabled = false;
		// turnAroundSpeed must already be set when the component is enabled; TurnAround(float)
		// sets it before enabling.
		animator.SetFloat (AnimatorHash.TurnAroundSpeed, turnAroundSpeed);
		StartCoroutine (FSM ());
		headUpDown.disregardConstraints = true;
	}

	private void OnDisable ()
	{
		if (animator.IsHealthy ()) {
			animator.SetBool (AnimatorHash.TurnAround, false);
		}
		// Stops FSM together with any nested TurnAround or PostTurnAroundRotate coroutine if the
		// component is disabled partway through.
		StopAllCoroutines ();
		if (iSpotlight != null) {
			iSpotlight.IsControlledExternally = false;
		}
		if (headUpDown != null) {
			headUpDown.disregardConstraints = false;
		}
	}

	private IEnumerator FSM ()
	{
		lineUp.enabled = true;
		// Polls once a frame until LineUp disables itself, so the turn starts only after lining
		// up.
		while (lineUp.enabled) {
			yield return null;
		}
		iSpotlight.IsControlledExternally = true;
		yield return Yielders.Get (idleBeforeTurnAround);
		yield return StartCoroutine (TurnAround ());
		yield return StartCoroutine (PostTurnAroundRotate ());
	}

	private IEnumerator TurnAround ()
	{		
		if (isDebugable) {
			iDebug.Log (this, "Turning Around");
		}
		animator.SetBool (AnimatorHash.TurnAround, true);
		var isFlipped = false;

		while (true) {
			animatorStateInfo = animator.GetCurrentAnimatorStateInfo (AnimatorSetup.LAYER_DEFAULT);
			if (animatorStateInfo.shortNameHash == AnimatorHash.TurnAround) {
				// The curve maps animation progress to a pitch factor; for example, a curve value
				// of 0.5 at normalizedTime 0.5 sets the head to half of baseAngle.
				var t = headUpDownAnimation.Evaluate (animatorStateInfo.normalizedTime);
				headUpDown.LookAt (headUpDown.baseAngle * t, true);

				if (animatorStateInfo.normalizedTime >= flipUVatNormalizedTime & !isFlipped) {
					isFlipped = true;
				}
				iSpotlight.ForceUpdate ();
			}
			// Waits one more frame after the animation completes before returning to FSM.
			if (animator.IsAnimationComplete (AnimatorHash.TurnAround)) {
				yield return null;
				break;
			}
			yield return null;
		}
	}

	private IEnumerator PostTurnAroundRotate ()
	{
		if (isDebugable) {
			iDebug.Log (this, "Post Turning Around");
		}
		// The last spotlight transformation is reapplied around each frame boundary, and again
		// after the rotation and animator reset, so the spotlight holds its pose while the body
		// flips.
		iSpotlight.ApplyLastTransformation ();
		yield return Yielders.EndOfFrame;
		iSpotlight.ApplyLastTransformation ();
		animator.SetBool (AnimatorHash.TurnAround, false);
		headUpDown.disregardConstraints = false;
		headUpDown.ReturnToBaseInstant ();
		// Turns the transform to face opposite its current forward once the TurnAround bool is
		// cleared.
		tf.rotation = Quaternion.LookRotation (-tf.forward);
		iSpotlight.ApplyLastTransformation ();
		headLeftRight.enabled = false;
		shoulderLeftRight.enabled = false;
		yield return new WaitForFixedUpdate ();
		iSpotlight.ApplyLastTransformation ();
		yield return null;
		iSpotlight.ApplyLastTransformation ();
		// Disabling runs OnDisable, which releases the spotlight and clears disregardConstraints.
		enabled = false;
	}

	public void TurnAround (float speed)
	{
		turnAroundSpeed = speed;
		// If the component is already enabled, OnEnable does not run again, so only the stored
		// speed changes.
		enabled = true;
	}

	public void ClearEvents ()
	{
	}
}
