// Stand-in for Unity's audio: AudioClip (a name and a length), AudioSource (silent, it tracks its clip,
// whether it plays, its time, volume and pitch; a clip ends after its length unless looped),
// AudioSettings.dspTime, and UnityEngine.Audio's AudioMixer and AudioMixerSnapshot (TransitionTo
// records the snapshot).
using System;

namespace UnityEngine {
    public sealed class AudioClip : Object {
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;

        public float length {
            get { return frequency > 0 ? (float)samples / frequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public static class AudioSettings {
        /// <summary>
        /// Follows Time.realtimeSinceStartup, whereas Unity's value comes from the audio system's
        /// own clock.
        /// </summary>
        public static double dspTime {
            get { return Time.realtimeSinceStartup; }
        }
    }

    public sealed class AudioSource : Behaviour, IEngineUpdate {
        [SerializeField] AudioClip clipValue;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float spread;
        [NonSerialized] bool playing;
        [NonSerialized] bool paused;
        [NonSerialized] float playTime;
        [NonSerialized] double scheduledAt = -1;

        public bool isPlaying {
            get { return playing && !paused && scheduledAt < 0; }
        }

        /// As in Unity, giving a playing source another clip stops it.
        public AudioClip clip {
            get { return clipValue; }
            set {
                if (value != clipValue) Stop();
                clipValue = value;
            }
        }

        public float time {
            get { return playTime; }
            set { playTime = value; }
        }

        internal override void EngineEnable() {
            if (playOnAwake && clip != null) Play();
        }

        internal override void EngineDisable() {
            Stop();
        }

        public void Play() {
            if (!isActiveAndEnabled && !enableCalled) return;
            playing = true;
            paused = false;
            scheduledAt = -1;
            playTime = 0f;
        }

        public void PlayScheduled(double time) {
            Play();
            scheduledAt = time;
        }

        public void Stop() {
            playing = false;
            paused = false;
            scheduledAt = -1;
            playTime = 0f;
        }

        public void Pause() {
            paused = true;
        }

        void IEngineUpdate.EngineUpdate() {
            if (!playing || paused) return;
            if (scheduledAt >= 0) {
                if (AudioSettings.dspTime < scheduledAt) return;
                scheduledAt = -1;
            }
            if (clip == null) { playing = false; return; }
            playTime += Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (playTime < clip.length) return;
            if (loop && clip.length > 0f) playTime %= clip.length;
            else Stop();
        }
    }
}

namespace UnityEngine.Audio {
    public class AudioMixer : Object {
        internal AudioMixerSnapshot currentSnapshot;

        /// The snapshot most recently transitioned to, for showing the mix.
        internal AudioMixerSnapshot CurrentSnapshot { get { return currentSnapshot; } }
    }

    public class AudioMixerSnapshot : Object {
        public AudioMixer audioMixer;
        internal static AudioMixerSnapshot lastTransition;
        internal float lastTransitionTime;

        /// <summary>
        /// Only records the snapshot; Unity blends the mixer's parameters toward it over
        /// timeToReach.
        /// </summary>
        public void TransitionTo(float timeToReach) {
            lastTransitionTime = timeToReach;
            lastTransition = this;
            if (audioMixer != null) audioMixer.currentSnapshot = this;
        }
    }
}
