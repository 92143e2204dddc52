/*
 * Runs a five-step guided sequence as a coroutine started in OnEnable. Each step shows a speech
 * bubble or a door indicator, checks DragManager or DoorManager once per frame until its condition
 * holds, and then hides what it showed. The steps run strictly in order because FSM waits on each
 * nested coroutine before starting the next. Disabling the component stops the coroutines and
 * hides every bubble and indicator a step may have left visible, checking that each singleton
 * still exists first.
 */
using UnityEngine;
using System.Collections;

public class SequenceDispatchTutorial : MonoBehaviour, ITutorialElementUI {

	public int doorActivatorID;

	private string firstString = "Drag me away to release me";
	private string secondString = "Select me";
	private string thirdString = "Walk to me";

	public bool IsVisible {
		get {
			return enabled;
		}
	}
	
	public bool IsHidden {
		get {
			return !enabled;
		}
	}

	void Awake () {
	
	}

	void OnEnable () {
		StartCoroutine (FSM ());
	}

	void OnDisable () {
		// Stopping the coroutines first ends the current step, so none of them resumes later and
		// shows a bubble or indicator again after this cleanup.
		StopAllCoroutines ();

		if (Singleton<SpeechBubbleTurcusNinja>.Exists) {
			Singleton<SpeechBubbleTurcusNinja>.Instance.Hide ();
		}

		if (Singleton<DoorManager>.Exists) {
			Singleton<DoorManager>.Instance.HideIndicator (doorActivatorID, DoorActivatorType.Stepper);
			Singleton<DoorManager>.Instance.HideIndicator (doorActivatorID, DoorActivatorType.Lever);
		}

		if (Singleton<SpeechBubbleContainer0>.Exists) {
			Singleton<SpeechBubbleContainer0>.Instance.Hide ();
		}
	}

	IEnumerator FSM ()
	{
		// Before the first step, the action button is aborted, minion pickup is turned off and the
		// rotater panel is unfrozen. The first step turns pickup back on when it completes.
		Singleton<InputEventManager>.Instance.AbortActionButton ();
		Singleton<GameplayManager>.Instance.useMinionPickup = false;
		Singleton<FreezeManager>.Instance.SetRotaterPanelFreezeState (false);

		yield return StartCoroutine (DragIconToReleaseNinja ());
		yield return StartCoroutine (ActivateStepper ());
		yield return StartCoroutine (SelectTurcusNinja ());
		yield return StartCoroutine (ActivateLever ());
		yield return StartCoroutine (WalkIntoMe ());

		// The sequence ends one frame after the last step. The component stays enabled afterwards.
		yield return null;
	}

	IEnumerator DragIconToReleaseNinja ()
	{
		Singleton<SpeechBubbleTurcusNinja>.Instance.SetText (firstString);
		Singleton<SpeechBubbleTurcusNinja>.Instance.Show ();

		// Waits frame by frame until at least one ninja is counted in the first container.
		while (Singleton<DragManager>.Instance.FirstContainerNinjasCount == 0) {
			yield return null;
		}

		Singleton<SpeechBubbleTurcusNinja>.Instance.Hide ();

		Singleton<GameplayManager>.Instance.useMinionPickup = true;
	}

	IEnumerator ActivateStepper ()
	{
		Singleton<DoorManager>.Instance.ShowIndicator (doorActivatorID, DoorActivatorType.Stepper);

		while (!Singleton<DoorManager>.Instance.IsDoorActivatorEnabled (doorActivatorID, DoorActivatorType.Stepper)) {
			yield return null;
		}

		Singleton<DoorManager>.Instance.HideIndicator (doorActivatorID, DoorActivatorType.Stepper);
	}

	IEnumerator SelectTurcusNinja ()
	{
		Singleton<SpeechBubbleContainer0>.Instance.SetText (secondString);
		Singleton<SpeechBubbleContainer0>.Instance.Show ();
		
		// Loops while HasContainerNinja(0, 1) returns true, so the step ends on the first frame it
		// returns false.
		while (Singleton<DragManager>.Instance.HasContainerNinja (0, 1)) {
			yield return null;
		}
		
		Singleton<SpeechBubbleContainer0>.Instance.Hide ();
	}

	IEnumerator ActivateLever ()
	{
		Singleton<DoorManager>.Instance.ShowIndicator (doorActivatorID, DoorActivatorType.Lever);

		while (!Singleton<DoorManager>.Instance.IsDoorActivatorEnabled (doorActivatorID, DoorActivatorType.Lever)) {
			yield return null;
		}

		Singleton<DoorManager>.Instance.HideIndicator (doorActivatorID, DoorActivatorType.Lever);
	}

	IEnumerator WalkIntoMe ()
	{
		Singleton<SpeechBubbleContainer0>.Instance.SetText (thirdString);
		Singleton<SpeechBubbleContainer0>.Instance.Show ();

		// WheelCount must go above 1. A count of 2 ends the wait, and a count of 1 keeps it going.
		while (Singleton<DragManager>.Instance.WheelCount <= 1) {
			yield return null;
		}

		Singleton<SpeechBubbleContainer0>.Instance.Hide ();
	}

	public void Show ()
	{
		enabled = true;
	}
	
	public void Hide ()
	{
		enabled = false;
	}
}
