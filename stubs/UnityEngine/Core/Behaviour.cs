// Stand-in for Unity's UnityEngine.Behaviour: a component that can be enabled and disabled.
using System;

namespace UnityEngine {
    public class Behaviour : Component {
        [NonSerialized] internal bool enabledValue = true;

        public bool enabled {
            get { return enabledValue; }
            set {
                if (enabledValue == value) return;
                enabledValue = value;
                if (gameObjectValue != null) PlayerLoop.Refresh(this);
            }
        }

        public bool isActiveAndEnabled {
            get { return enabledValue && enableCalled && gameObjectValue.activeInHierarchy; }
        }

        internal override bool IsEnabledFlag {
            get { return enabledValue; }
        }
    }
}
