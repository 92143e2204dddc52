// Stand-in for Unity's UnityEngine.Component: the part of a GameObject that scripts and engine parts derive from.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Component : Object {
        [NonSerialized] internal GameObject gameObjectValue;
        [NonSerialized] internal bool awakeCalled;
        [NonSerialized] internal bool enableCalled;
        [NonSerialized] internal bool startCalled;

        public GameObject gameObject {
            get { return gameObjectValue; }
        }

        public Transform transform {
            get { return gameObjectValue.transform; }
        }

        public override string name {
            get { return gameObjectValue != null ? gameObjectValue.name : base.name; }
            set { if (gameObjectValue != null) gameObjectValue.name = value; else base.name = value; }
        }

        public bool CompareTag(string tag) {
            return gameObjectValue.tag == tag;
        }

        /// Whether OnEnable-style messages apply: a Behaviour's enabled flag, always for other parts.
        internal virtual bool IsEnabledFlag {
            get { return true; }
        }

        /// Engine parts hook their own Awake, OnEnable and OnDisable here (script messages go by reflection).
        internal virtual void EngineAwake() {
        }

        internal virtual void EngineEnable() {
        }

        internal virtual void EngineDisable() {
        }

        public T GetComponent<T>() {
            return gameObjectValue.GetComponent<T>();
        }

        public Component GetComponent(Type type) {
            return gameObjectValue.GetComponent(type);
        }

        public T[] GetComponents<T>() {
            return gameObjectValue.GetComponents<T>();
        }

        public T GetComponentInChildren<T>() {
            return gameObjectValue.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() {
            return gameObjectValue.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) {
            return gameObjectValue.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>() {
            return gameObjectValue.GetComponentInParent<T>();
        }
    }
}
