/*
 * Guides the player through selecting two ninjas and toggling between them, from a coroutine
 * started in OnEnable that waits one frame before showing its first bubble. Each bubble stays up
 * until DragManager reports the matching selection. Once at least two wheels exist, a double
 * bubble is shown for doubleBubbleTime seconds and the component disables itself.
 */
using UnityEngine;
using System.Collections;

public class SequenceTwoNinjas : MonoBehaviour {

	private const string firstText = "Tap to select me";
	private const string secondText = "Tap again to toggle between us";
	private const string doubleText = "We are in a group now";

	public float doubleBubbleTime;

	void Awake ()
	{
	
	}

	void OnEnable ()
	{
		StartCoroutine (FSM ());
	}

	void OnDisable ()
	{
	
	}

	IEnumerator FSM ()
	{
		yield return null;
		
		Singleton<SpeechBubbleContainer0>.Instance.SetText (firstText);
		Singleton<SpeechBubbleContainer0>.Instance.Show ();

		while (!Singleton<DragManager>.Instance.HasContainerNinja(0, 0)) {
			yield return null;
		}

		Singleton<SpeechBubbleContainer0>.Instance.Hide ();

		// Waits until the bubble reports it is no longer visible, then sets the second text and
		// shows it again.
		while (Singleton<SpeechBubbleContainer0>.Instance.IsVisible) {
			yield return null;
		}

		Singleton<SpeechBubbleContainer0>.Instance.SetText (secondText);
		Singleton<SpeechBubbleContainer0>.Instance.Show ();

		while (!Singleton<DragManager>.Instance.HasContainerNinja (0, 1)) {
			yield return null;
		}

		Singleton<SpeechBubbleContainer0>.Instance.Hide ();

		// Loops until WheelCount is at least 2.
		while (Singleton<DragManager>.Instance.WheelCount < 2) {
			yield return null;
		}

		Singleton<SpeechBubbleDouble>.Instance.SetText (doubleText);
		Singleton<SpeechBubbleDouble>.Instance.ShowForSeconds (doubleBubbleTime);

		enabled = false;
	}
}
