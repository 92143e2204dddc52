// Stand-in for Unity's player loop, driven by the Host and by tests: it sends the script messages
// (found by reflection, any access level), runs coroutines, the fixed steps with their physics and
// trigger messages, the engine parts' own updates, and destroys what is due at the end of the frame.
// Each frame is 1/Application.targetFrameRate s of real time (1/60 s while none is set), scaled by
// Time.timeScale; there is no wall clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    /// Engine parts that advance with time (animators, audio sources, agents, particles).
    internal interface IEngineUpdate {
        void EngineUpdate();
    }

    public static class PlayerLoop {
        /// A frame's real time: 1/Application.targetFrameRate when the game set one above 0, as on a
        /// device, and 1/60 s otherwise.
        public static float FrameTime {
            get { return Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60f; }
        }

        static readonly List<GameObject> gameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        static readonly List<Component> pendingStart = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        static int buildDepth;
        static readonly List<GameObject> built = new List<GameObject>();
        static readonly List<Component> builtParts = new List<Component>();

        /// Set while a frame runs: a scene load asked for then happens when the frame ends.
        public static bool InFrame { get; private set; }

        #region Messages
        internal sealed class Messages {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit;
            public MethodInfo OnTriggerEnter, OnTriggerStay, OnTriggerExit;
        }

        internal static Messages MessagesOf(Type type) {
            if (messageCache.TryGetValue(type, out Messages m)) return m;
            m = new Messages {
                Awake = Find(type, "Awake"), OnEnable = Find(type, "OnEnable"), Start = Find(type, "Start"),
                Update = Find(type, "Update"), FixedUpdate = Find(type, "FixedUpdate"), LateUpdate = Find(type, "LateUpdate"),
                OnDisable = Find(type, "OnDisable"), OnDestroy = Find(type, "OnDestroy"), OnApplicationQuit = Find(type, "OnApplicationQuit"),
                OnTriggerEnter = FindTrigger(type, "OnTriggerEnter"), OnTriggerStay = FindTrigger(type, "OnTriggerStay"),
                OnTriggerExit = FindTrigger(type, "OnTriggerExit"),
            };
            messageCache[type] = m;
            return m;
        }

        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name) {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        static MethodInfo FindTrigger(Type type, string name) {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                MethodInfo m = t.GetMethod(name, Declared, null, new[] { typeof(Collider) }, null)
                    ?? t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Send(Component target, MethodInfo method, params object[] args) {
            if (method == null) return;
            try {
                object result = method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
                // Any message whose method returns an IEnumerator is run as a coroutine here;
                // Unity does so for Start and the trigger messages, but not for Awake, Update or
                // LateUpdate.
                if (result is IEnumerator routine && target is MonoBehaviour mb && !mb.isDestroyed) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e);
            }
        }
        #endregion

        #region Registry
        internal static void Register(GameObject go) {
            gameObjects.Add(go);
            if (buildDepth > 0) built.Add(go);
        }

        internal static IEnumerable<GameObject> AllGameObjects() {
            return gameObjects.ToArray();
        }

        internal static IEnumerable<Object> FindActive(Type type) {
            foreach (GameObject go in gameObjects.ToArray()) {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray()) {
                    if (!c.isDestroyed && type.IsInstanceOfType(c)) yield return c;
                }
            }
        }

        /// The root objects of the loaded scenes, in creation order.
        public static GameObject[] RootObjects() {
            return gameObjects.FindAll(g => g.transform.parent == null).ToArray();
        }
        #endregion

        #region Activation
        /// While a scene (or a clone) is built, Awake and OnEnable wait until the build ends, as the
        /// inspector's values are set before a loaded scene wakes.
        public static void BeginBuild() {
            buildDepth++;
        }

        /// Wakes what the build made (a clone's own objects, not the rest of the scene, whose
        /// components may still be inside their Awake).
        public static void EndBuild() {
            if (--buildDepth > 0) return;
            GameObject[] made = built.ToArray();
            built.Clear();
            Component[] parts = builtParts.ToArray();
            builtParts.Clear();
            foreach (GameObject go in made) {
                Transform parent = go.transform.parent;
                if (parent == null || !Array.Exists(made, m => m == parent.gameObject)) Refresh(go);
            }
            foreach (Component c in parts) Refresh(c);
        }

        public static void Build(Action build) {
            BeginBuild();
            try { build(); }
            finally { EndBuild(); }
        }

        internal static void Refresh(GameObject go) {
            if (buildDepth > 0 || go.isDestroyed) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.ChildList()) Refresh(child.gameObject);
        }

        /// Brings a component's Awake/OnEnable/OnDisable state in line with its object and flag.
        internal static void Refresh(Component c) {
            if (buildDepth > 0) {
                builtParts.Add(c);
                return;
            }
            if (c.isDestroyed) return;
            var script = c as MonoBehaviour;
            Messages m = script != null ? MessagesOf(c.GetType()) : null;
            if (!c.gameObject.activeInHierarchy) {
                if (script != null) StopAllCoroutines(script);
                if (c.enableCalled) {
                    c.enableCalled = false;
                    c.EngineDisable();
                    if (m != null) Send(c, m.OnDisable);
                }
                return;
            }
            if (!c.awakeCalled) {
                c.awakeCalled = true;
                if (script != null) scripts.Add(script);
                c.EngineAwake();
                if (m != null) Send(c, m.Awake);
                if (c.isDestroyed || !c.gameObject.activeInHierarchy) return;
            }
            if (c.IsEnabledFlag && !c.enableCalled) {
                c.enableCalled = true;
                c.EngineEnable();
                if (m != null) Send(c, m.OnEnable);
                if (!c.startCalled && !pendingStart.Contains(c)) pendingStart.Add(c);
            }
            else if (!c.IsEnabledFlag && c.enableCalled) {
                c.enableCalled = false;
                c.EngineDisable();
                if (m != null) Send(c, m.OnDisable);
            }
        }

        static void RunStarts() {
            while (pendingStart.Count > 0) {
                Component[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (Component c in batch) {
                    if (c.isDestroyed || c.startCalled || !c.enableCalled) continue;
                    c.startCalled = true;
                    if (c is MonoBehaviour) Send(c, MessagesOf(c.GetType()).Start);
                }
            }
        }

        static bool Runs(MonoBehaviour s) {
            return !s.isDestroyed && s.enableCalled && s.startCalled;
        }
        #endregion

        #region Destruction
        internal static void ScheduleDestroy(Object obj, float at) {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj) {
            if (obj.isDestroyed) return;
            if (obj is GameObject go) {
                foreach (Transform child in go.transform.ChildList()) DestroyNow(child.gameObject);
                go.activeSelfValue = false;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, true);
                go.transform.AttachTo(null);
                go.isDestroyed = true;
                gameObjects.Remove(go);
            }
            else if (obj is Transform t) {
                // Destroying a Transform destroys its whole GameObject here; Unity refuses to
                // destroy a Transform component and logs an error instead.
                DestroyNow(t.gameObject);
            }
            else if (obj is Component c) {
                // The component is removed even when another component on the object requires it
                // through RequireComponent; in that case Unity logs an error and keeps it.
                DestroyComponent(c, false);
            }
            else {
                obj.isDestroyed = true;
            }
        }

        static void DestroyComponent(Component c, bool withObject) {
            if (c.isDestroyed) return;
            var script = c as MonoBehaviour;
            if (script != null) StopAllCoroutines(script);
            Messages m = script != null ? MessagesOf(c.GetType()) : null;
            if (c.enableCalled) {
                c.enableCalled = false;
                c.EngineDisable();
                if (m != null) Send(c, m.OnDisable);
            }
            if (c.awakeCalled && m != null) Send(c, m.OnDestroy);
            c.isDestroyed = true;
            if (script != null) scripts.Remove(script);
            if (!withObject) c.gameObject.components.Remove(c);
        }

        static void RunDestroys() {
            float now = Time.time;
            var due = new List<Object>();
            for (int i = pendingDestroy.Count - 1; i >= 0; i--) {
                if (pendingDestroy[i].Value <= now) {
                    due.Insert(0, pendingDestroy[i].Key);
                    pendingDestroy.RemoveAt(i);
                }
            }
            foreach (Object o in due) DestroyNow(o);
        }

        /// Destroys every root object not kept by DontDestroyOnLoad (a scene unload).
        internal static void UnloadScene() {
            foreach (GameObject root in RootObjects()) {
                if (!root.dontDestroyOnLoad) DestroyNow(root);
            }
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c) {
            while (true) {
                if (c.done) return;
                bool moved;
                try {
                    moved = c.routine.MoveNext();
                }
                catch (Exception e) {
                    Debug.LogException(e);
                    moved = false;
                }
                if (c.done) return;
                if (!moved) {
                    Finish(c);
                    return;
                }
                object current = c.routine.Current;
                c.yieldFrame = Time.frameCount;
                c.child = null;
                if (current is IEnumerator nested) current = c.owner.StartCoroutine(nested);
                switch (current) {
                    case null:
                        c.wait = Coroutine.Wait.NextFrame;
                        return;
                    case WaitForSeconds w:
                        c.wait = Coroutine.Wait.Seconds;
                        c.resumeAt = Time.time + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.wait = Coroutine.Wait.EndOfFrame;
                        return;
                    case WaitForFixedUpdate _:
                        c.wait = Coroutine.Wait.FixedUpdate;
                        return;
                    case Coroutine child:
                        if (child.done) continue;
                        c.wait = Coroutine.Wait.Child;
                        c.child = child;
                        return;
                    default:
                        c.wait = Coroutine.Wait.NextFrame;
                        return;
                }
            }
        }

        static void Finish(Coroutine c) {
            c.done = true;
            coroutines.Remove(c);
            foreach (Coroutine parent in coroutines.ToArray()) {
                if (parent.wait == Coroutine.Wait.Child && parent.child == c) Step(parent);
            }
        }

        static void Resume(Func<Coroutine, bool> due) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (!c.done && due(c)) Step(c);
            }
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (c.owner == owner && c.routine == routine) Stop(c);
            }
        }

        internal static void StopAllCoroutines(MonoBehaviour owner) {
            foreach (Coroutine c in coroutines.ToArray()) {
                if (ReferenceEquals(c.owner, owner)) Stop(c);
            }
        }

        static void Stop(Coroutine c) {
            c.done = true;
            coroutines.Remove(c);
        }
        #endregion

        #region The loop
        public static void Frame() {
            InFrame = true;
            try {
                Time.BeginFrame(FrameTime);
                RunStarts();
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.time) {
                    Time.BeginFixedStep();
                    foreach (MonoBehaviour s in scripts.ToArray()) {
                        if (Runs(s)) Send(s, MessagesOf(s.GetType()).FixedUpdate);
                    }
                    Physics.Step();
                    Time.EndFixedStep();
                    Resume(c => c.wait == Coroutine.Wait.FixedUpdate && c.yieldFrame <= Time.frameCount);
                }
                RunStarts();
                foreach (MonoBehaviour s in scripts.ToArray()) {
                    if (Runs(s)) Send(s, MessagesOf(s.GetType()).Update);
                }
                int frame = Time.frameCount;
                Resume(c => c.yieldFrame < frame && (c.wait == Coroutine.Wait.NextFrame || (c.wait == Coroutine.Wait.Seconds && Time.time >= c.resumeAt)));
                foreach (GameObject go in gameObjects.ToArray()) {
                    if (!go.activeInHierarchy) continue;
                    foreach (Component c in go.components.ToArray()) {
                        if (c is IEngineUpdate e && c.enableCalled && !c.isDestroyed) e.EngineUpdate();
                    }
                }
                foreach (MonoBehaviour s in scripts.ToArray()) {
                    if (Runs(s)) Send(s, MessagesOf(s.GetType()).LateUpdate);
                }
                Resume(c => c.wait == Coroutine.Wait.EndOfFrame);
                RunDestroys();
            }
            finally {
                InFrame = false;
            }
            SceneManagement.SceneManager.LoadPending();
        }

        public static void Frames(int count) {
            for (int i = 0; i < count; i++) Frame();
        }

        /// Runs frames until that much real (unscaled) time has passed.
        public static void Seconds(float seconds) {
            Frames(Mathf.CeilToInt(seconds / FrameTime - 0.0001f));
        }

        /// Sends OnApplicationQuit, as the player does when it closes.
        public static void Quit() {
            foreach (MonoBehaviour s in scripts.ToArray()) {
                if (!s.isDestroyed) Send(s, MessagesOf(s.GetType()).OnApplicationQuit);
            }
        }

        /// Forgets every object, coroutine and clock: a fresh start for the next test.
        public static void Reset() {
            foreach (GameObject go in gameObjects.ToArray()) {
                go.isDestroyed = true;
                foreach (Component c in go.components) c.isDestroyed = true;
            }
            gameObjects.Clear();
            scripts.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            built.Clear();
            builtParts.Clear();
            buildDepth = 0;
            Time.ResetClock();
            Application.targetFrameRate = -1;
            Physics.ResetContacts();
            SceneManagement.SceneManager.ResetScenes();
        }
        #endregion
    }
}
