/*
 * Drives per-scene music on a main, an ambient and an atmosphere source, plus an optional
 * intro-then-loop pair, and moves the mixer between a normal and a damped snapshot for slow time.
 * Awake fills three lookups keyed by scene name from musicClips. AssignCurrentLevelClip reads
 * those lookups for the active scene and starts a fade-out, swap and fade-in coroutine for each
 * source whose clip differs. PlayLevelMusic starts playback using the one-file or two-file scheme,
 * and the fade methods each act on a single source.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : Singleton<MusicManager> {

    public bool isDebugable;

    public MusicType musicType;

    public SmartAudioSource ambientMusic;
    public SmartAudioSource atmosphereMusic;

    [Header("Used for the two-file system")]
    public SmartAudioSource introMusic;
    public SmartAudioSource loopMusic;

    [Header("Used for the one-file system")]
    public SmartAudioSource mainMusic;

    [Header("Slow time settings")]
    public float fadeDownTime;
    public float fadeUpTime;
    public AudioMixerSnapshot normalSnapshot;
    public AudioMixerSnapshot dampedSnapshot;

    [Header("Clips")]
    public StringClips[] musicClips;
    public AudioClip gameCompletedMenuClip;
    /// <summary>
    /// Keyed by scene name; 25 is only the initial capacity.
    /// </summary>
    private Dictionary<string, AudioClip> mainClipDictionary = new Dictionary<string, AudioClip>(25);
    private Dictionary<string, AudioClip> ambientClipDictionary = new Dictionary<string, AudioClip>(25);
    private Dictionary<string, AudioClip> atmosphereClipDictionary = new Dictionary<string, AudioClip>(25);
    private const string menuString = "Menu";

    public bool IsPlayingMain {
        get {
            return mainMusic.isPlaying;
        }
    }

    public bool IsPlayingAmbient {
        get {
            return ambientMusic.isPlaying;
        }
    }

    private void Awake() {
        CacheSingleton(this);
        // This must run before any AssignCurrentLevelClip call, because that method reads these
        // dictionaries.
        AddClipsToDictionaries();
        // Transitioning down and then straight back up leaves the transition to the normal
        // snapshot, over fadeUpTime, as the one in effect. It also starts and then stops the UI
        // time-warp sound.
        FadeDownPitch();
        FadeUpPitch();
    }

    private void AddClipsToDictionaries() {
        for (int i = 0; i < musicClips.Length; i++) {
            // Dictionary.Add throws on a repeated key, so each sceneName may appear only once in
            // musicClips.
            mainClipDictionary.Add(musicClips[i].sceneName, musicClips[i].main);
            ambientClipDictionary.Add(musicClips[i].sceneName, musicClips[i].ambient);
            atmosphereClipDictionary.Add(musicClips[i].sceneName, musicClips[i].atmosphere);
        }
    }

    /// <summary>
    /// Does nothing when no main clip is assigned or the clip is already playing. useFadeIn chooses
    /// between a fade-in and immediate playback.
    /// </summary>
    private void PlayOneClip(bool useFadeIn) {
        if (mainMusic.clip != null) {
            if (!mainMusic.isPlaying) {
                if (isDebugable) {
                    Debug.Log("Fading in main music");
                }
                if (useFadeIn) {
                    mainMusic.FadeIn();
                } else {
                    mainMusic.PlayWithoutFade();
                }
            }
        }
    }

    private void PlayTwoClip() {
        if (introMusic == null) {
            return;
        }
        if (loopMusic == null) {
            return;
        }
        if (introMusic.isPlaying || loopMusic.isPlaying) {
            return;
        }
        // The intro's length in seconds is its samples divided by its sample rate; for example,
        // 441000 samples at 44100 Hz gives 10.0 s. Doubles keep the precision needed for the DSP
        // clock.
        double clipLength = ((double)introMusic.clip.samples) / ((double)introMusic.clip.frequency);
        introMusic.Play();
        // Scheduling on the DSP clock starts the loop exactly where the intro ends rather than at
        // a frame boundary.
        loopMusic.PlayScheduled(AudioSettings.dspTime + clipLength);
    }

    /// <summary>
    /// Fades the source out and waits until it stops. It then assigns the new clip, which may be
    /// null, and fades back in unless the active scene is the menu, a Presentation singleton
    /// exists, or LevelSettings says basic music play is obstructed.
    /// </summary>
    private IEnumerator SwitchClipRoutine(SmartAudioSource audioSource, AudioClip newClip) {
        audioSource.FadeOut();
        while (audioSource.isPlaying) {
            yield return null;
        }
        audioSource.clip = newClip;
        // In the menu scene the clip is still swapped but the source is left silent.
        if (SceneManager.GetActiveScene().name.CompareTo(ValueHash.menuString) == 0) {
            if (isDebugable) {
                Debug.Log("Aborting because menu");
            }
            yield break;
        }
        if (!Singleton<Presentation>.ExistsNoSearch) {
            // Without a LevelSettings singleton the source always fades in here.
            if (Singleton<LevelSettings>.ExistsNoSearch) {
                if (!Singleton<LevelSettings>.Instance.ObstructBasicMusicPlay) {
                    audioSource.FadeIn();
                }
            } else {
                audioSource.FadeIn();
            }
        }


    }

    public void PlayAmbientMusic() {
        if (ambientMusic.clip != null) {
            if (!ambientMusic.isPlaying) {
                ambientMusic.FadeIn();
            }
        }
    }

    public void PlayAtmosphereMusic() {
        if (atmosphereMusic.clip != null) {
            if (!atmosphereMusic.isPlaying) {
                atmosphereMusic.FadeIn();
            }
        }
    }

    public void PlayLevelMusic(bool useFadeIn) {
        // TwoFile ignores useFadeIn, and any other MusicType value starts nothing.
        switch (musicType) {
            case MusicType.OneFile:
                PlayOneClip(useFadeIn);
                break;
            case MusicType.TwoFile:
                PlayTwoClip();
                break;
        }
        
    }

    public void FadeOutMusic() {
        if (isDebugable) {
            Debug.Log("Fading out main music");
        }
        mainMusic.FadeOut();
    }

    public void FadeOutAmbient() {
        if (isDebugable) {
            Debug.Log("Fading out ambient music");
        }
        ambientMusic.FadeOut();
    }

    public void FadeOutAtmosphere() {
        if (isDebugable) {
            Debug.Log("Fading out ambient music");
        }
        atmosphereMusic.FadeOut();
    }

    public void FadeInMusic() {
        if (isDebugable) {
            Debug.Log("Fading in main music");
        }
        mainMusic.FadeIn();
    }

    public void FadeInMusic(AudioClip clip) {
        if (isDebugable) {
            Debug.Log("Fading in EXTERNAL main music: " + clip.name);
        }
        // Assigns the new clip without first fading out the current one, then fades in.
        mainMusic.clip = clip;
        mainMusic.FadeIn();
    }

    /// <summary>
    /// Starts slow time by playing the UI time-warp sound and moving the mixer to the damped
    /// snapshot over fadeDownTime seconds.
    /// </summary>
    public void FadeDownPitch() {
        UIAudioManager.Instance.PlayTimeWarp();
        dampedSnapshot.TransitionTo(fadeDownTime);
    }

    public void FadeUpPitch() {
        UIAudioManager.Instance.StopTimeWarp();
        normalSnapshot.TransitionTo(fadeUpTime);
    }

    public void CheckEndlevelProcedure(int nextLevelIndex) {

    }

    public void AssignCurrentLevelClip() {
        if (isDebugable) {
            Debug.Log("Trying to switch music clips");
        }
        // After the game is completed, the menu entry is rewritten to gameCompletedMenuClip for
        // main and null for ambient and atmosphere. This happens only if the menu scene is listed
        // in musicClips.
        if (DataManager.Instance.inGamePlayerData.gameCompleted) {
            if (mainClipDictionary.ContainsKey(menuString)) {
                if (isDebugable) {
                    Debug.Log("Assinging menu clip");
                }
                mainClipDictionary[menuString] = gameCompletedMenuClip;
                ambientClipDictionary[menuString] = null;
                atmosphereClipDictionary[menuString] = null;
            }
        }
        AudioClip mainClip = null;
        AudioClip ambientClip = null;
        AudioClip atmosphereClip = null;
        // A scene missing from the lookups leaves these clips null, so any source that currently
        // has a clip is faded out and left holding null.
        mainClipDictionary.TryGetValue(SceneManager.GetActiveScene().name, out mainClip);
        ambientClipDictionary.TryGetValue(SceneManager.GetActiveScene().name, out ambientClip);
        atmosphereClipDictionary.TryGetValue(SceneManager.GetActiveScene().name, out atmosphereClip);
        // Only sources whose clip differs are switched, so calling this again in the same scene
        // leaves the playing music untouched.
        if (mainMusic.clip != mainClip) {
            if (isDebugable) {
                Debug.Log("Switching main music clip");
            }
            StartCoroutine(SwitchClipRoutine(mainMusic, mainClip));
        }
        if (ambientMusic.clip != ambientClip) {
            if (isDebugable) {
                Debug.Log("Switching ambient clip");
            }
            StartCoroutine(SwitchClipRoutine(ambientMusic, ambientClip));
        }
        if (atmosphereMusic.clip != atmosphereClip) {
            if (isDebugable) {
                Debug.Log("Switching ambient clip");
            }
            StartCoroutine(SwitchClipRoutine(atmosphereMusic, atmosphereClip));
        }
    }
}
