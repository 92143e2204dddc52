/*
 * A shortened dispatch sequence. When enabled, it aborts the action button, allows minion pickup
 * and unfreezes the rotater panel. It then runs the drag-to-release step only if the first
 * container holds no ninjas. That step shows the DispatchTutorialUI and a bubble with text that
 * LanguageManager returns for firstKey, and waits until a ninja is in the first container. One
 * frame later, FSM disables the component, so OnDisable hides the bubbles, the stepper indicator
 * and the DispatchTutorialUI.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class SequenceDispatchTutorial2 : MonoBehaviour, ITutorialElementUI {

	public int doorActivatorID;

	private string firstKey = "STICKY_DISPATCH_DRAGTORELEASE";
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
		StopAllCoroutines ();
		
		if (Singleton<SpeechBubbleTurcusNinja>.Exists) {
			Singleton<SpeechBubbleTurcusNinja>.Instance.Hide ();
		}
		
		if (Singleton<DoorManager>.Exists) {
			Singleton<DoorManager>.Instance.HideIndicator (doorActivatorID, DoorActivatorType.Stepper);
		}
		
		if (Singleton<SpeechBubbleContainer0>.Exists) {
			Singleton<SpeechBubbleContainer0>.Instance.Hide ();
		}

		// Hides the DispatchTutorialUI that the drag step shows.
		if (Singleton<DispatchTutorialUI>.ExistsNoSearch) {
			Singleton<DispatchTutorialUI>.Instance.Hide ();
		}
	}

	IEnumerator FSM ()
	{
		Singleton<InputEventManager>.Instance.AbortActionButton ();
		Singleton<GameplayManager>.Instance.useMinionPickup = true;
		Singleton<FreezeManager>.Instance.SetRotaterPanelFreezeState (false);
		
		// If a ninja is already in the first container, the step is skipped. For example, a count
		// of 1 goes straight to the one-frame wait and the disable.
		if (Singleton<DragManager>.Instance.FirstContainerNinjasCount == 0) {
			yield return StartCoroutine (DragIconToReleaseNinja ());
		}

		yield return null;

		// Disabling here triggers OnDisable, which stops the coroutines and runs the cleanup.
		enabled = false;
	}
	
	IEnumerator DragIconToReleaseNinja ()
	{
		Singleton<DispatchTutorialUI>.Instance.Show ();
		// Passes the bubble both the localized text and the key it came from.
		Singleton<SpeechBubbleTurcusNinja>.Instance.SetTextAndKey (LanguageManager.Instance.GetTextValue (firstKey), firstKey);
		Singleton<SpeechBubbleTurcusNinja>.Instance.Show ();
		
		// The count is checked before yielding, so if it is already above zero the loop exits in
		// the same frame.
		while (true) {
			if (Singleton<DragManager>.Instance.FirstContainerNinjasCount > 0) {
				break;
			}

			yield return null;
		}

		Singleton<SpeechBubbleTurcusNinja>.Instance.Hide ();
		
		Singleton<GameplayManager>.Instance.useMinionPickup = true;
	}
	
	IEnumerator ActivateStepper ()
	{
		// Shows the stepper indicator until that activator reports enabled, then hides it.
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
		
		// Waits as long as HasContainerNinja(0, 1) stays true.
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
		
		// WheelCount has to reach 2 or more before the bubble is hidden.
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
