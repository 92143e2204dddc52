/*
 * Each time this singleton object is enabled, it calls Activate on the StickyTutorial that must
 * sit on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(StickyTutorial))]
public class ReassambleSticky : Singleton<ReassambleSticky> {

	private StickyTutorial stickyTutorial;

	void Awake ()
	{
		CacheSingleton (this);
		stickyTutorial = GetComponent<StickyTutorial> ();
	}

	void OnEnable ()
	{
		stickyTutorial.Activate ();
	}
}
