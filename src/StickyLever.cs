/*
 * Shows indicators on two lever activators when enabled and hides each one as soon as DoorManager
 * reports that lever enabled. Two watcher coroutines, one per lever, run alongside a third that
 * waits for the first lever, then the second, and then disables the component. Disabling stops all
 * three and hides both indicators, whatever state they are in.
 */
using UnityEngine;
using System.Collections;

public class StickyLever : MonoBehaviour {

	public int firstLeverId;
	public int secondLeverId;

	void Awake ()
	{
	
	}

	void OnEnable ()
	{
		StartCoroutine (TutorialRoutine ());
	}

	void OnDisable ()
	{
		StopAllCoroutines ();

		// The Exists check skips the DoorManager once it is torn down, as the scene unloads.
		if (Singleton<DoorManager>.Exists) {
			Singleton<DoorManager>.Instance.HideIndicator (firstLeverId, DoorActivatorType.Lever);
			Singleton<DoorManager>.Instance.HideIndicator (secondLeverId, DoorActivatorType.Lever);
		}
	}

	IEnumerator TutorialRoutine ()
	{
		Singleton<DoorManager>.Instance.ShowIndicator (firstLeverId, DoorActivatorType.Lever);
		Singleton<DoorManager>.Instance.ShowIndicator (secondLeverId, DoorActivatorType.Lever);

		// These are started without yielding, so both watchers check their levers in parallel and
		// each ends when its own lever is enabled.
		StartCoroutine (HideLeverIndicatorWhenEnabled (firstLeverId));
		StartCoroutine (HideLeverIndicatorWhenEnabled (secondLeverId));

		yield return StartCoroutine (DisableWhenAllLeversAreActive ());
	}
	
	IEnumerator HideLeverIndicatorWhenEnabled (int leverId)
	{
		while (!Singleton<DoorManager>.Instance.IsDoorActivatorEnabled (leverId, DoorActivatorType.Lever)) {
			yield return null;
		}

		Singleton<DoorManager>.Instance.HideIndicator (leverId, DoorActivatorType.Lever);
	}

	IEnumerator DisableWhenAllLeversAreActive ()
	{
		// The order of activation doesn't matter. If the second lever is enabled first, its loop
		// passes at once when this one finishes.
		while (!Singleton<DoorManager>.Instance.IsDoorActivatorEnabled (firstLeverId, DoorActivatorType.Lever)) {
			yield return null;
		}
		
		while (!Singleton<DoorManager>.Instance.IsDoorActivatorEnabled (secondLeverId, DoorActivatorType.Lever)) {
			yield return null;
		}

		// Triggers OnDisable, which stops the watchers and hides both indicators again.
		enabled = false;
	}
}
