/*
 * Runs a story scene as a small state machine over the sequence behaviours. State 0 waits for the
 * intro in sequence[0] to finish, or skips it if its object is inactive. State 1 waits for
 * sequence[1] to be disabled, then blocks the screen and starts the delayed master animation and
 * optional music. The animation coroutine moves state from 2 to 3. Skip fades the Comic and
 * Commercial audio, waits behind the loading screen, then resets and stops everything.
 */
using UnityEngine;
using System.Collections;

public class StoryScene : Singleton<StoryScene> 
{
	Animation masterAnimator;
	Animation[] allAnimators;
	Camera cam;
	bool hasBeenEnabled;

	public MonoBehaviour[] sequence;
	int state = 0;
	public AudioSource optionalMusic;
	public float animationDelay = 0;
	public float musicDelay = 0;
	
	#region Properties
	public bool HasBeenEnabled
	{
		get{return hasBeenEnabled;}
	}
	
	/// <summary>
	/// This stays true until state reaches 3, which covers the delay before the master animation
	/// starts, and afterwards only while it plays.
	/// </summary>
	public bool IsPlayingAnimation
	{
		get
		{
			return  masterAnimator.isPlaying || 
					(state < 3);
		}
	}
	#endregion

	
	#region Implementation
	void Awake() 
	{
		masterAnimator = GetComponent<Animation>();
		cam = GetComponentInChildren<Camera>();
		Singleton<StoryScene>.CacheSingleton(this);
	}

	void OnEnable()
	{
		StartCoroutine(SetTipAfterSeconds());
		
		// If the intro object is inactive, case 0 moves straight to state 1 without enabling
		// sequence[1], so case 1 advances as soon as it finds sequence[1] disabled.
		if(sequence[0].gameObject.activeInHierarchy)//Skip Intro?
			sequence[0].enabled = true;
		
		hasBeenEnabled = true;
	}
	
	void Update()
	{
		switch(state)
		{
		case 0://Skip intro?
		    if(!sequence[state].gameObject.activeInHierarchy)
		    {
		    	state++;
		   	}
		    else
		    {
		    	if(!sequence[state].enabled)
		    	{
		    		state++;
		    		// state is incremented first, so this enables sequence[1]. The sequence must
		    		// therefore hold at least two entries.
		    		sequence[state].enabled= true;
		    		Singleton<TipManager>.Instance.SetTip(1);
		    	}
		    }
		    break;
		case 1://Play animations? ( Callback by the user or disabled auto-loaded scripts)
		    if(!sequence[state].enabled)
		    {
		    	state++;
		    	
		    	Singleton<DarkStreetLevelCanvas>.Instance.SetBlockingScreenState(true);
				StartCoroutine(PlayAnimationAfterSeconds(masterAnimator,animationDelay));
				StartCoroutine(PlayMusicAfterSeconds(optionalMusic,musicDelay));
		    }
		    break;
		}
	}
	
	void OnDisable()
	{
		if(Singleton<DarkStreetLevelCanvas>.ExistsNoSearch)
			Singleton<DarkStreetLevelCanvas>.Instance.enabled = false;
		cam.enabled = false;
	}
	#endregion


	#region Fields
	IEnumerator SetTipAfterSeconds()
	{
		yield return Yielders.GetRealTime(3);
		Singleton<TipManager>.Instance.SetTip(1);
	}
	
	IEnumerator PlayAnimationAfterSeconds(Animation animation, float waitForSeconds)
	{
	    yield return Yielders.Get(waitForSeconds);
	    animation.Play();
	    yield return null;
	    // This moves state from 2 to 3.
	    cam.enabled= true;
	    state++;
	}
	
	IEnumerator PlayMusicAfterSeconds(AudioSource audioSource, float waitForSeconds)
	{
	    yield return Yielders.Get(waitForSeconds);
	    if(audioSource!=null)
	    	audioSource.Play();
	}
	
	IEnumerator SkipAll()
	{
		Singleton<Comic>.Instance.FadeOutMusic();
		Singleton<Commercial>.Instance.FadeOutMusic();
		Singleton<LoadingScreen>.Instance.Show();
		// The resets and stops below wait until the loading screen fully covers the view.
		while(!Singleton<LoadingScreen>.Instance.IsCompletelyBlocking)
			yield return null;
		//Avoid blinks
		Singleton<Comic>.Instance.Reset();
		Singleton<Commercial>.Instance.Reset();
		// Setting state to 3 leaves IsPlayingAnimation depending only on masterAnimator, which is
		// stopped next.
		state = 3;
		masterAnimator.Stop();
		allAnimators = GetComponentsInChildren<Animation>();
		for(int i=0;i<allAnimators.Length;i++)
			allAnimators[i].Stop();
		if(optionalMusic!=null)
			optionalMusic.Stop();
		cam.enabled = false;
		enabled = false;
		// This cancels pending delayed animation, music and tip coroutines, so they can't restart
		// playback or move state past 3.
		StopAllCoroutines();
	}
	#endregion

	public void PlayUIAnimation()
	{
		Singleton<DarkStreetLevelCanvas>.Instance.PlayAnimation();
	}
	
	public void Skip()
	{
		StartCoroutine(SkipAll());
	}
}
