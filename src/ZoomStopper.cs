/*
 * Plays the attached legacy animation when Show is called, and ignores calls while it is already
 * playing so it never restarts midway.
 */
using UnityEngine;

public class ZoomStopper : Singleton<ZoomStopper> 
{
	Animation legacyAnimation;

	#region Implementation
    void Awake() 
    {
    	Singleton<ZoomStopper>.CacheSingleton(this);
    	legacyAnimation = GetComponent<Animation>();
    }
    #endregion
	
	public void Show()
	{
		if(!legacyAnimation.isPlaying)
		{
			legacyAnimation.Play();
		}
	}
}
