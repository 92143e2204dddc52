// Stand-in for Unity's UnityEngine.Animator: no controller assets exist, so it stores its parameters
// and a current state per layer whose normalizedTime advances with scaled time and speed. Play and
// CrossFade enter a state at once (IsInTransition is false). A state lasts 1 s unless the Host gives
// it a length; the Host may also give the few transitions a scene's flow waits on (DefineState,
// DefineTransition), the part of a controller asset that the game's code relies on.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public struct AnimatorStateInfo {
        internal int hash;
        internal float normalized;

        public int shortNameHash { get { return hash; } }
        public float normalizedTime { get { return normalized; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == hash; }
    }

    public class Animator : Behaviour, IEngineUpdate {
        sealed class StateDef {
            public float length = 1f;
            public bool loop;
            public int next;
        }

        sealed class TransitionDef {
            public int from;
            public int parameter;
            public bool value;
            public bool isInt;
            public int intValue;
            public int to;
        }

        static readonly Dictionary<int, string> names = new Dictionary<int, string>();

        [NonSerialized] readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        [NonSerialized] readonly Dictionary<int, int> ints = new Dictionary<int, int>();
        Dictionary<int, int> intDefaults = new Dictionary<int, int>();
        [NonSerialized] readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        [NonSerialized] readonly HashSet<int> triggers = new HashSet<int>();
        [NonSerialized] readonly Dictionary<int, int> layerState = new Dictionary<int, int>();
        [NonSerialized] readonly Dictionary<int, float> layerTime = new Dictionary<int, float>();
        Dictionary<int, StateDef> states = new Dictionary<int, StateDef>();
        List<TransitionDef> transitions = new List<TransitionDef>();
        int entry;
        public float speed = 1f;

        public bool isInitialized {
            get { return awakeCalled && gameObject.activeInHierarchy; }
        }

        public static int StringToHash(string name) {
            unchecked {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                names[hash] = name;
                return hash;
            }
        }

        /// The name a hash was made from, for showing the current state.
        internal static string NameOf(int hash) {
            return names.TryGetValue(hash, out string n) ? n : hash.ToString();
        }

        #region What the Host gives in place of a controller asset
        internal void DefineState(string name, float length, bool loop = false, string next = null) {
            states[StringToHash(name)] = new StateDef { length = length, loop = loop, next = next == null ? 0 : StringToHash(next) };
        }

        /// From a state (null for any), when a bool parameter has that value or a trigger is set, go to a state.
        internal void DefineTransition(string from, string parameter, bool value, string to) {
            transitions.Add(new TransitionDef { from = from == null ? 0 : StringToHash(from), parameter = StringToHash(parameter), value = value, to = StringToHash(to) });
        }

        /// From a state (null for any), when an int parameter has that value, go to a state.
        internal void DefineTransition(string from, string parameter, int value, string to) {
            transitions.Add(new TransitionDef { from = from == null ? 0 : StringToHash(from), parameter = StringToHash(parameter), isInt = true, intValue = value, to = StringToHash(to) });
        }

        /// An int parameter's value before the game sets it, as a controller's parameter default.
        internal void DefineInteger(string parameter, int value) {
            intDefaults[StringToHash(parameter)] = value;
        }

        /// The state the animator enters when it is enabled, as a controller's default state.
        internal void DefineEntry(string state) {
            entry = StringToHash(state);
        }

        internal string CurrentStateName(int layer = 0) {
            return layerState.TryGetValue(layer, out int h) ? NameOf(h) : "";
        }
        #endregion

        #region Parameters
        public void SetBool(int id, bool value) { bools[id] = value; }
        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public bool GetBool(int id) { return bools.TryGetValue(id, out bool v) && v; }
        public void SetFloat(int id, float value) { floats[id] = value; }
        public void SetInteger(int id, int value) { ints[id] = value; }
        public int GetInteger(int id) { return ints.TryGetValue(id, out int v) ? v : intDefaults.TryGetValue(id, out v) ? v : 0; }
        public void SetTrigger(int id) { triggers.Add(id); }
        public void ResetTrigger(int id) { triggers.Remove(id); }
        #endregion

        #region States
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) {
            int l = layer < 0 ? 0 : layer;
            StateDef def = Def(stateNameHash);
            layerState[l] = stateNameHash;
            layerTime[l] = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime * def.length;
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
            Play(StringToHash(stateName), layer, normalizedTime);
        }

        StateDef Def(int hash) {
            return states.TryGetValue(hash, out StateDef d) ? d : new StateDef();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            layerState.TryGetValue(layerIndex, out int hash);
            layerTime.TryGetValue(layerIndex, out float t);
            StateDef def = Def(hash);
            return new AnimatorStateInfo { hash = hash, normalized = def.length > 0f ? t / def.length : 1f };
        }

        public bool IsInTransition(int layerIndex) {
            return false;
        }

        public void Rebind() {
            layerState.Clear();
            layerTime.Clear();
        }

        /// As Unity's, a disabled animator forgets its state and parameters; enabled, it starts again
        /// from its entry state.
        internal override void EngineDisable() {
            Rebind();
            floats.Clear();
            ints.Clear();
            bools.Clear();
            triggers.Clear();
        }

        internal override void EngineEnable() {
            if (entry != 0 && !layerState.ContainsKey(0)) Play(entry, 0);
        }

        void IEngineUpdate.EngineUpdate() {
            foreach (int layer in new List<int>(layerTime.Keys)) {
                int hash = layerState[layer];
                StateDef def = Def(hash);
                float t = layerTime[layer] + Time.deltaTime * speed;
                if (!def.loop && def.next != 0 && t >= def.length) {
                    Play(def.next, layer);
                    continue;
                }
                layerTime[layer] = t;
            }
            foreach (TransitionDef tr in transitions) {
                layerState.TryGetValue(0, out int current);
                if ((tr.from != 0 && tr.from != current) || current == tr.to) continue;
                bool fires = tr.isInt ? GetInteger(tr.parameter) == tr.intValue : triggers.Contains(tr.parameter) ? tr.value : GetBool(tr.parameter) == tr.value;
                if (!fires) continue;
                triggers.Remove(tr.parameter);
                Play(tr.to, 0);
            }
        }
        #endregion
    }
}
