// Helpers for the scene builders: objects with components under a parent, screen-space UI, and blank
// placeholder art (sprites, materials and clips with names and lengths, nothing to draw or hear).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host {
    public static class Make {
        /// A GameObject under a parent (or at the root) at a local position, with components added.
        public static GameObject Object(string name, Transform parent = null, Vector3 position = default(Vector3), params Type[] components) {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = position;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, Vector3 position = default(Vector3)) where T : Component {
            return Object(name, parent, position).AddComponent<T>();
        }

        public static Camera MainCamera(Vector3 position, Vector3 euler) {
            GameObject go = Object("Main Camera", null, position);
            go.tag = "MainCamera";
            go.transform.eulerAngles = euler;
            return go.AddComponent<Camera>();
        }

        public static EventSystem EventSystem() {
            return Add<EventSystem>("EventSystem");
        }

        #region Screen-space UI
        /// An overlay canvas covering the screen; its children's positions are screen pixels.
        public static Canvas Canvas(string name, Transform parent = null) {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            var rect = (RectTransform)go.transform;
            rect.sizeDelta = new Vector2(Screen.width, Screen.height);
            rect.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            go.AddComponent<CanvasScaler>();
            go.AddComponent<GraphicRaycaster>();
            return go.AddComponent<Canvas>();
        }

        /// A UI element at a position relative to its parent's centre, of a size, with components added.
        public static GameObject UI(string name, Transform parent, Vector2 position, Vector2 size, params Type[] components) {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            var rect = (RectTransform)go.transform;
            rect.sizeDelta = size;
            rect.anchoredPosition = position;
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        public static Button Button(string name, Transform parent, Vector2 position, Action onClick = null) {
            GameObject go = UI(name, parent, position, new Vector2(160f, 80f), typeof(Image));
            var button = go.AddComponent<Button>();
            button.targetGraphic = go.GetComponent<Image>();
            if (onClick != null) button.onClick.AddListener(() => onClick());
            return button;
        }

        public static Text Text(string name, Transform parent, Vector2 position) {
            return UI(name, parent, position, new Vector2(400f, 60f)).AddComponent<Text>();
        }
        #endregion

        #region Placeholder art
        public static Sprite Sprite(string name) {
            return new Sprite { name = name };
        }

        public static Material Material(string name) {
            return new Material((Shader)null) { name = name };
        }

        /// A silent clip of that many seconds.
        public static AudioClip Clip(string name, float seconds) {
            return AudioClip.Create(name, Mathf.RoundToInt(seconds * 44100), 1, 44100, false);
        }

        public static AudioSource Source(GameObject go, AudioClip clip = null, bool playOnAwake = false) {
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.playOnAwake = playOnAwake;
            return source;
        }
        #endregion

        #region Components and clips
        /// A component switched off, as it is saved in the scene.
        public static T Disabled<T>(T behaviour) where T : Behaviour {
            behaviour.enabled = false;
            return behaviour;
        }

        /// A clip of that length added to a legacy Animation under its name.
        public static AnimationClip AddClip(Animation clips, string name, float seconds, WrapMode wrapMode = WrapMode.Default) {
            var clip = new AnimationClip { name = name, length = seconds, wrapMode = wrapMode };
            clips.AddClip(clip, name);
            return clip;
        }

        /// The items put into the effects pool's prefab list after those it holds.
        public static void AddPrefabs(EffectsPool pool, params ObjectPoolItem[] items) {
            var all = new ObjectPoolItem[pool.prefabs.Length + items.Length];
            pool.prefabs.CopyTo(all, 0);
            items.CopyTo(all, pool.prefabs.Length);
            pool.prefabs = all;
        }

        /// A particle system that does not play on its own, lasting that long.
        public static ParticleSystem Particles(GameObject go, float duration) {
            var particles = go.AddComponent<ParticleSystem>();
            particles.playOnAwake = false;
            particles.duration = duration;
            particles.startLifetime = 0.3f;
            return particles;
        }
        #endregion

        #region Inspector values
        /// Sets a private [SerializeField] field, declared on the object's class or a base, as the
        /// inspector does.
        public static void SetSerialized(object target, string field, object value) {
            for (Type t = target.GetType(); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) {
                    f.SetValue(target, value);
                    return;
                }
            }
        }

        /// Calls a private method, as the inspector's context menu or a clip's event does.
        public static void Invoke(object target, string method) {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, null);
        }
        #endregion
    }
}
