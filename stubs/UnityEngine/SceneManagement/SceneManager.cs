// Stand-in for Unity's UnityEngine.SceneManagement: Scene and SceneManager over a registry of scene
// builders that the Host fills (a builder makes the scene's objects in code, as a scene file would).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        internal readonly string sceneName;
        internal readonly int index;

        internal Scene(string name, int buildIndex) {
            sceneName = name;
            index = buildIndex;
        }

        public string name { get { return sceneName; } }
        public int buildIndex { get { return sceneName == null ? -1 : index; } }

        public static bool operator ==(Scene a, Scene b) { return a.sceneName == b.sceneName && a.index == b.index; }
        public static bool operator !=(Scene a, Scene b) { return !(a == b); }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return index; }
    }

    public static class SceneManager {
        sealed class Entry {
            public string name;
            public int buildIndex;
            public Action build;
        }

        static readonly List<Entry> registry = new List<Entry>();
        static Scene active;
        static Entry pending;

        /// The Host's scene table: a name, its build index (or -1 when not in the build list) and its builder.
        public static void Register(string name, int buildIndex, Action build) {
            registry.RemoveAll(e => e.name == name);
            registry.Add(new Entry { name = name, buildIndex = buildIndex, build = build });
        }

        public static int sceneCountInBuildSettings {
            get { return registry.FindAll(e => e.buildIndex >= 0).Count; }
        }

        public static Scene GetActiveScene() {
            return active;
        }

        public static void LoadScene(string sceneName) {
            Load(registry.Find(e => e.name == sceneName), "'" + sceneName + "'");
        }

        public static void LoadScene(int sceneBuildIndex) {
            Load(sceneBuildIndex < 0 ? null : registry.Find(e => e.buildIndex == sceneBuildIndex), "with build index " + sceneBuildIndex);
        }

        static void Load(Entry entry, string what) {
            if (entry == null) {
                Debug.LogError("Scene " + what + " couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            pending = entry;
            if (!PlayerLoop.InFrame) LoadPending();
        }

        /// A load asked for during a frame happens when that frame ends.
        internal static void LoadPending() {
            Entry entry = pending;
            if (entry == null) return;
            pending = null;
            PlayerLoop.UnloadScene();
            active = new Scene(entry.name, entry.buildIndex);
            Time.LevelLoaded();
            PlayerLoop.Build(entry.build);
        }

        internal static void ResetScenes() {
            active = default(Scene);
            pending = null;
        }
    }
}
