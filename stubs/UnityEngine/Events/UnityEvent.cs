// Stand-in for Unity's UnityEngine.Events: UnityAction delegates and UnityEvents, whose listeners
// (the inspector's bindings, set by the Host's scenes) run on Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase {
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke() {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0) {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}
