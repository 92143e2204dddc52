/*
 * Each time this singleton object is enabled, it turns on the StickyTutorial component that must
 * sit on the same object, using the reference found in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(StickyTutorial))]
public class DashGroupSticky : Singleton<DashGroupSticky> {
	private StickyTutorial stickyTutorial;
	
	void Awake() {
		CacheSingleton (this);
		stickyTutorial = GetComponent<StickyTutorial>();
	}
	
	void OnEnable ()
	{
		stickyTutorial.enabled = true;
	}

	void OnDisable ()
	{
	}
}
