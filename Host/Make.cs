// Helpers for the scene builders: objects with components under a parent, and blank placeholder art.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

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
    }
}
