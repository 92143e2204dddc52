/*
 * Checks game state every frame. It shows the ninja speech bubble and the DispatchTutorialUI only
 * while play is running, the first container holds no ninjas, only the first checkpoint is
 * activated and the door's lever activator is not enabled. Otherwise it hides them. The bubble's
 * localized text is set once in Start. Show and Hide check the bubble's current visibility first,
 * so the calls made every frame don't show or hide it again when it is already in that state.
 */
using UnityEngine;
using SmartLocalization;

public class SequenceDispatchTutorial3 : MonoBehaviour, IHideable {

	public int doorID;

	private string firstKey = "STICKY_DISPATCH_DRAGTORELEASE";

	void Awake ()
	{
	
	}
	
	void Start ()
	{
		Singleton<SpeechBubbleTurcusNinja>.Instance.SetTextAndKey (LanguageManager.Instance.GetTextValue (firstKey), firstKey);
	}
	
	void Update ()
	{
		// If any of the four managers is not present, this frame does nothing and the bubble and
		// UI keep their current state.
		if (Singleton<GameplayManager>.ExistsNoSearch &&
		    Singleton<CheckpointManager>.ExistsNoSearch &&
		    Singleton<DragManager>.ExistsNoSearch &&
		    Singleton<DoorManager>.ExistsNoSearch) {

			if (Singleton<GameplayManager>.Instance.IsPlaying &&
			    Singleton<DragManager>.Instance.FirstContainerNinjasCount == 0 &&
			    Singleton<CheckpointManager>.Instance.IsOnlyFirstCheckpointActivated () &&
			    !Singleton<DoorManager>.Instance.IsDoorActivatorEnabled (doorID, DoorActivatorType.Lever)) {

				Show ();
			} else {
				Hide ();
			}
		}
	}

	void OnDestroy ()
	{
		// Hides the bubble and UI when this object is destroyed, so they do not stay on screen
		// without it.
		Hide ();
	}

	public void Show ()
	{
		if (Singleton<SpeechBubbleTurcusNinja>.Exists && !Singleton<SpeechBubbleTurcusNinja>.Instance.IsVisible) {
			Singleton<SpeechBubbleTurcusNinja>.Instance.Show ();		
		}

		if (Singleton<DispatchTutorialUI>.ExistsNoSearch) {
			Singleton<DispatchTutorialUI>.Instance.Show ();
		}
	}
	
	public void Hide ()
	{
		if (Singleton<SpeechBubbleTurcusNinja>.Exists && !Singleton<SpeechBubbleTurcusNinja>.Instance.IsHidden) {
			Singleton<SpeechBubbleTurcusNinja>.Instance.Hide ();
		}

		if (Singleton<DispatchTutorialUI>.ExistsNoSearch) {
			Singleton<DispatchTutorialUI>.Instance.Hide ();
		}
	}
}
