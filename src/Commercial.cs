/*
 * Plays a commercial made of an animation, a jingle and a speech track, each started by its own
 * delayed coroutine when the component is enabled, while the commercial camera is switched on.
 * Update turns the component off once the animation and some audio have started and both the
 * animation and the speech have stopped. Disabling the component or calling Reset stops all of it
 * and clears any subtitle on the level canvas. While the speech plays, subtitles are shown on that
 * canvas as the speech time reaches each entry of subtitleOn.
 */
using UnityEngine;
using System.Collections;

public class Commercial : Singleton<Commercial> , IResetable
{
    [Header("References")]
	public Camera cam;
    public Animation legacyAnimation;
	public SmartAudioSource speech;
	public SmartAudioSource jingle;

	[Header("Settings")]
    public float animationDelay = 0;
    public float jingleDelay = 0;
    public float speechDelay = 0;
    /// <summary>
    /// Each entry is the speech time in seconds at which the subtitle with that index is shown.
    /// Entries are checked in order, and at most one advances per frame.
    /// </summary>
    public float[] subtitleOn;
    bool hasAnimationStarted;
    bool hasMusicStarted;

    #region Implementation
    void Awake() 
    {
        Singleton<Commercial>.CacheSingleton(this);
    }

    /// <summary>
    /// Jingle and speech share hasMusicStarted, so whichever starts first sets it. Each enable
    /// starts them anew.
    /// </summary>
    void OnEnable()
    {
        hasAnimationStarted = false;
        hasMusicStarted = false;
        StartCoroutine(PlayAnimationAfterSeconds(legacyAnimation,animationDelay));
        StartCoroutine(PlayMusicAfterSeconds(jingle,jingleDelay,false));
        StartCoroutine(PlayMusicAfterSeconds(speech,speechDelay,true));
		cam.enabled = true;
    }

    void Update () 
    {
        //I know but we need the pretty version
        if( hasAnimationStarted && (hasMusicStarted) && 
            (!legacyAnimation.isPlaying) && (!speech.isPlaying))
        {
            enabled = false;
        }	
    }

    void OnDisable()
    {
		cam.enabled = false;
        legacyAnimation.Stop();
        jingle.FadeOut();
        speech.FadeOut();
        // This also ends the subtitle loop, so no subtitle is set after the commercial has
        // stopped.
        StopAllCoroutines();
		// ExistsNoSearch only checks for an already cached canvas, so the subtitle is cleared only
		// if one is registered.
		if(Singleton<DarkStreetLevelCanvas>.ExistsNoSearch)
        	Singleton<DarkStreetLevelCanvas>.Instance.ClearSubtitle();
    }
    #endregion


    #region Fields

    IEnumerator PlayAnimationAfterSeconds(Animation animation, float waitForSeconds)
    {
        yield return Yielders.Get(waitForSeconds);
        animation.Play();
        hasAnimationStarted = true;
        yield return null;
    }

    IEnumerator PlayMusicAfterSeconds(SmartAudioSource audioSource, float waitForSeconds, bool hasSubtitles)
    {
        yield return Yielders.Get(waitForSeconds);
        audioSource.FadeIn();
        hasMusicStarted = true;

        // Only the speech call passes true, so only the speech drives subtitles. For example, with
        // subtitleOn {0, 2.5} subtitle 0 is set on the first frame and subtitle 1 once speech.time
        // reaches 2.5. Index then becomes 2, and the loop breaks.
        if(hasSubtitles)
        {
            int index = 0;
            while(speech.isPlaying)
            {
                if(speech.time >= subtitleOn[index])
                {
                    Singleton<DarkStreetLevelCanvas>.Instance.SetSubtitle(index);
                    index++;
                }

                // Once every entry has been shown, the loop stops. The wait below keeps the last
                // subtitle on screen until the speech ends.
                if(index > subtitleOn.Length-1)
                	break;
                	
                yield return null;
            }

            while(speech.isPlaying)
                yield return null;

            Singleton<DarkStreetLevelCanvas>.Instance.ClearSubtitle();
            yield return null;
        }

    }

    void SetSubtitleIndex(int index)
    {
        Singleton<DarkStreetLevelCanvas>.Instance.SetSubtitle(index);
    }

    #endregion

    /// <summary>
    /// This does the same teardown as OnDisable. It runs it directly, so the teardown also happens
    /// if the component was already disabled.
    /// </summary>
    public void Reset()
    {
        enabled = false;
		cam.enabled = false;
        legacyAnimation.Stop();
        jingle.FadeOut();
        speech.FadeOut();
        StopAllCoroutines();
        if(Singleton<DarkStreetLevelCanvas>.ExistsNoSearch)
           	Singleton<DarkStreetLevelCanvas>.Instance.ClearSubtitle();
    }
    

    /// <summary>
    /// Fades both audio sources but leaves the animation and the camera running.
    /// </summary>
    public void FadeOutMusic()
    {
		jingle.FadeOut();
		speech.FadeOut();
	}
}
