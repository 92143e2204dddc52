// Stand-in for Unity's legacy UnityEngine.Animation, AnimationState and AnimationClip: named clips
// that play for their length (wrapping when looped), cross-fade, blend and queue; nothing is sampled.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

    public sealed class AnimationClip : Object {
        public float length = 1f;
        public WrapMode wrapMode;

        /// <summary>
        /// The empty body leaves the object untouched; Unity poses it at that time of the clip.
        /// </summary>
        public void SampleAnimation(GameObject go, float time) {
        }
    }

    public sealed class AnimationState {
        public string name;
        public AnimationClip clip;
        public bool enabled;
        public float weight;
        public float time;
        public float speed = 1f;
        public int layer;
        public WrapMode wrapMode;

        public float length {
            get { return clip != null ? clip.length : 0f; }
        }

        public float normalizedTime {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }

        public static implicit operator bool(AnimationState state) {
            return state != null;
        }
    }

    public sealed class Animation : Behaviour, IEnumerable, IEngineUpdate {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        [SerializeField] List<string> clipNames = new List<string>();
        [NonSerialized] Dictionary<string, AnimationState> states;
        [NonSerialized] readonly List<string> queue = new List<string>();

        Dictionary<string, AnimationState> States {
            get {
                if (states == null) {
                    states = new Dictionary<string, AnimationState>();
                    for (int i = 0; i < clips.Count; i++) AddState(clips[i], clipNames[i]);
                    if (clip != null && !states.ContainsKey(clip.name)) AddState(clip, clip.name);
                }
                return states;
            }
        }

        void AddState(AnimationClip c, string n) {
            States[n] = new AnimationState { name = n, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
        }

        internal override void EngineEnable() {
            if (playAutomatically && clip != null) Play();
        }

        public AnimationState this[string name] {
            get { return States.TryGetValue(name, out AnimationState s) ? s : null; }
        }

        public void AddClip(AnimationClip clip, string newName) {
            clips.Add(clip);
            clipNames.Add(newName);
            AddState(clip, newName);
        }

        public bool isPlaying {
            get { foreach (AnimationState s in States.Values) if (s.enabled) return true; return false; }
        }

        public bool IsPlaying(string name) {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        public bool Play() {
            return clip != null && Play(clip.name);
        }

        public bool Play(string animation) {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode) {
            AnimationState target = this[animation];
            if (target == null) return false;
            foreach (AnimationState s in States.Values) {
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) { s.enabled = false; s.time = 0f; }
            }
            if (!target.enabled) target.time = 0f;
            target.enabled = true;
            target.weight = 1f;
            return true;
        }

        /// <summary>
        /// Switches at once and ignores fadeLength; Unity fades the weights over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public void Blend(string animation) { Blend(animation, 1f, 0.3f); }

        /// <summary>
        /// Sets the weight at once, ignoring fadeLength, where Unity fades toward it.
        /// </summary>
        public void Blend(string animation, float targetWeight, float fadeLength) {
            AnimationState s = this[animation];
            if (s == null) return;
            s.enabled = targetWeight > 0f;
            s.weight = targetWeight;
        }

        public AnimationState PlayQueued(string animation) {
            return PlayQueued(animation, QueueMode.CompleteOthers);
        }

        public AnimationState PlayQueued(string animation, QueueMode queue) {
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation);
            else this.queue.Add(animation);
            return this[animation];
        }

        public void Rewind() {
            foreach (AnimationState s in States.Values) s.time = 0f;
        }

        public void Stop() {
            foreach (AnimationState s in States.Values) { s.enabled = false; s.time = 0f; }
            queue.Clear();
        }

        public void Stop(string name) {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0f; }
        }

        public IEnumerator GetEnumerator() {
            return new List<AnimationState>(States.Values).GetEnumerator();
        }

        void IEngineUpdate.EngineUpdate() {
            foreach (AnimationState s in new List<AnimationState>(States.Values)) {
                if (!s.enabled) continue;
                s.time += Time.deltaTime * s.speed;
                if (s.time < s.length || s.length <= 0f && s.time < 0f) continue;
                // PingPong wraps to the start like Loop; Unity plays it backward on every other
                // pass.
                if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time = s.length > 0f ? s.time % s.length : 0f;
                else if (s.wrapMode == WrapMode.ClampForever) s.time = s.length;
                else {
                    s.enabled = false;
                    s.time = 0f;
                    if (queue.Count > 0) { string next = queue[0]; queue.RemoveAt(0); Play(next); }
                }
            }
        }
    }
}
