/*
 * Wraps an AudioSource to fade its volume in and out. Awake stores the inspector volume as the
 * fade ceiling and mutes the source. FadeIn and FadeOut set a direction and enable the component.
 * Update then moves the volume each frame and disables itself at the end, stopping playback after
 * a fade out.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SmartAudioSource : MonoBehaviour
{
    public AudioClip clip
    {
        get { return audioSource.clip; }
        set { audioSource.clip = value; }
    }

    public bool isPlaying
    {
        get { return audioSource.isPlaying; }
    }

    public float time
    {
        get { return audioSource.time; }
        set { audioSource.time = value; }
    }

    public float pitch
    {
        get { return audioSource.pitch; }
        set { audioSource.pitch = value; }
    }

    public float fadeInSpeed = 1f, fadeOutSpeed = 1f;

    AudioSource audioSource;
    float minVol, maxVol;
    FadeDirection fadeDirection;

    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        // Starting at 0 means a plain Play stays silent until FadeIn or PlayWithoutFade raises the
        // volume.
        minVol = 0f; maxVol = audioSource.volume; audioSource.volume = 0f;
        if(audioSource.playOnAwake)
            FadeIn();
    }

    void Update()
    {
        switch(fadeDirection)
        {
            // Unscaled time keeps fades running while timeScale is 0. Example: maxVol 0.8 at
            // fadeInSpeed 1 reaches full volume in 0.8 seconds.
            case FadeDirection.In: audioSource.volume = Mathf.MoveTowards(audioSource.volume,maxVol,fadeInSpeed*Time.unscaledDeltaTime); if(audioSource.volume>=maxVol) enabled = false; break;
            case FadeDirection.Out: audioSource.volume = Mathf.MoveTowards(audioSource.volume,minVol,fadeOutSpeed*Time.unscaledDeltaTime); if(audioSource.volume<=minVol) { audioSource.Stop(); enabled = false; } break;
        }
    }

    public void Play() 							{ audioSource.Play(); }
    public void PlayScheduled(double time)		{ audioSource.PlayScheduled(time); }
    public void Pause()							{ audioSource.Pause(); }
    public void Stop()							{ audioSource.Stop(); }

    public void FadeIn()
    {
        // Calls made before Awake has fetched the source are ignored.
        if(audioSource == null) return;
        if(!audioSource.isPlaying) Play();
        fadeDirection = FadeDirection.In;
        enabled = true;
    }

    public void PlayWithoutFade()
    {
        audioSource.volume = maxVol;
        if(!audioSource.isPlaying)
            Play();
    }
    
    public void FadeOut()
    {
        if(audioSource == null) return;
        fadeDirection = FadeDirection.Out;
        enabled = true;
    }
}
