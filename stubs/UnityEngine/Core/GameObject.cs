// Stand-in for Unity's UnityEngine.GameObject: components, activation, tags, layers and lookup by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public sealed class GameObject : Object {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] internal bool dontDestroyOnLoad;
        Transform transformValue;

        /// <summary>
        /// Any string is accepted as a tag here; Unity throws when a tag that is not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31.
        /// </summary>
        public int layer;

        public GameObject(string name) {
            this.name = name;
            transformValue = new Transform();
            Attach(transformValue);
            PlayerLoop.Register(this);
        }

        public GameObject(string name, params Type[] components) {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transformValue = rect ? new RectTransform() : new Transform();
            Attach(transformValue);
            PlayerLoop.Register(this);
            foreach (Type t in components) {
                if (t != typeof(Transform) && t != typeof(RectTransform)) AddComponent(t);
            }
        }

        public Transform transform {
            get { return transformValue; }
        }

        public GameObject gameObject {
            get { return this; }
        }

        public bool activeSelf {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy {
            get {
                if (isDestroyed) return false;
                for (Transform t = transformValue; t != null; t = t.parentTransform) {
                    if (!t.gameObject.activeSelfValue) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value) {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            PlayerLoop.Refresh(this);
        }

        internal void Attach(Component c) {
            c.gameObjectValue = this;
            components.Add(c);
        }

        #region Components
        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType) {
            if (componentType == typeof(RectTransform)) {
                if (!(transformValue is RectTransform)) {
                    var rect = new RectTransform();
                    transformValue.ReplaceWith(rect);
                    components[components.IndexOf(transformValue)] = rect;
                    rect.gameObjectValue = this;
                    transformValue = rect;
                }
                return transformValue;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true)) {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
                    if (needed != null && GetComponent(needed) == null) AddComponent(needed);
                }
            }
            var c = (Component)CreateInstance(componentType);
            FillSerializedFields(c, 0);
            Attach(c);
            PlayerLoop.Refresh(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components) {
                if (c is T t) return t;
            }
            return default(T);
        }

        public Component GetComponent(Type type) {
            foreach (Component c in components) {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T[] GetComponents<T>() {
            var found = new List<T>();
            GetComponents(found);
            return found.ToArray();
        }

        public void GetComponents<T>(List<T> results) {
            results.Clear();
            foreach (Component c in components) {
                if (c is T t) results.Add(t);
            }
        }

        public T GetComponentInChildren<T>() {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transformValue.ChildList()) {
                T found = child.gameObject.GetComponentInChildren<T>(includeInactive);
                if (found != null) return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>() {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            var found = new List<T>();
            CollectInChildren(found, includeInactive);
            return found.ToArray();
        }

        void CollectInChildren<T>(List<T> found, bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components) {
                if (c is T t) found.Add(t);
            }
            foreach (Transform child in transformValue.ChildList()) child.gameObject.CollectInChildren(found, includeInactive);
        }

        public T GetComponentInParent<T>() {
            for (Transform t = transformValue; t != null; t = t.parentTransform) {
                if (!t.gameObject.activeInHierarchy) continue;
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        #endregion

        #region Lookup
        /// Finds an active GameObject by name, or by a path "a/b/c" from a root object.
        public static GameObject Find(string name) {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.StartsWith("/")) name = name.Substring(1);
            string[] parts = name.Split('/');
            foreach (GameObject go in PlayerLoop.AllGameObjects()) {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--) {
                    t = t.parentTransform;
                    match = t != null && t.gameObject.name == parts[i];
                }
                if (match) return go;
            }
            return null;
        }
        #endregion
    }
}
