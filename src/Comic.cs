using UnityEngine;
using System.Collections;

public class Comic : Singleton<Comic>, IResetable
{
	[Header("References")]
	public Camera cam;
	public Animation legacyAnimation;
	public SmartAudioSource music;

	[Header("Settings")]
	public float animationDelay = 0;
	public float musicDelay = 0;
	bool hasAnimationStarted;
	bool hasMusicStarted;

	#region Implementation
	void Awake() 
	{
		Singleton<Comic>.CacheSingleton(this);
	}

	/// <summary>
	/// Animation and music start on separate delays; Update waits for both to have started before
	/// checking whether they finished. Each enable starts them anew.
	/// </summary>
	void OnEnable()
	{
		hasAnimationStarted = false;
		hasMusicStarted = false;
		cam.enabled= true;
		StartCoroutine(PlayAnimationAfterSeconds(legacyAnimation,animationDelay));
		StartCoroutine(PlayMusicAfterSeconds(music,musicDelay));        
	}

	/// <summary>
	/// Self-disables only after both have started and both stopped, which also runs OnDisable
	/// cleanup.
	/// </summary>
	void Update () 
	{
		//I know but we need the pretty version
		if( hasAnimationStarted && (hasMusicStarted) && 
		   (!legacyAnimation.isPlaying) && (!music.isPlaying))
		{
			enabled = false;
		}	
	}

	void OnDisable()
	{
		cam.enabled = false;
		music.FadeOut();
		legacyAnimation.Stop();
		StopAllCoroutines();
	}
	#endregion


	#region Fields
	IEnumerator PlayAnimationAfterSeconds(Animation animation, float waitForSeconds)
	{
		yield return Yielders.Get(waitForSeconds);
		animation.Play();
		hasAnimationStarted = true;
	}

	IEnumerator PlayMusicAfterSeconds(SmartAudioSource audioSource, float waitForSeconds)
	{
		yield return Yielders.Get(waitForSeconds);
		audioSource.FadeIn();
		hasMusicStarted = true;
	}
	#endregion

	/// <summary>
	/// Mirrors OnDisable so it still stops everything when the component is already disabled and
	/// OnDisable would not run.
	/// </summary>
	public void Reset()
	{
		enabled = false;
		cam.enabled = false;
		music.FadeOut();
		legacyAnimation.Stop();
		StopAllCoroutines();
	}


	public void FadeOutMusic()
	{
		music.FadeOut();	
	}
}
