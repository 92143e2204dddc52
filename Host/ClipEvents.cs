// Stands in for the animation clips' events: art is absent, so the Host's scenes list, per animator
// state (or per clip of a legacy Animation), the moment (normalized time) at which the game's
// animation-event method runs.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host {
    public sealed class ClipEvents : MonoBehaviour {
        sealed class ClipEvent {
            public int state;
            public float at;
            public Action call;
            public bool fired;
        }

        readonly List<ClipEvent> events = new List<ClipEvent>();
        Animator animator;
        Animation legacy;
        int lastState;
        float lastTime;

        public static ClipEvents On(Animator animator) {
            ClipEvents e = animator.gameObject.GetComponent<ClipEvents>() ?? animator.gameObject.AddComponent<ClipEvents>();
            e.animator = animator;
            return e;
        }

        /// The events of a legacy Animation's clips, named in At by the clip's name.
        public static ClipEvents On(Animation legacy) {
            ClipEvents e = legacy.gameObject.GetComponent<ClipEvents>() ?? legacy.gameObject.AddComponent<ClipEvents>();
            e.legacy = legacy;
            return e;
        }

        /// When the animator's state passes that normalized time, the call runs (once each time the state plays).
        public ClipEvents At(string state, float normalizedTime, Action call) {
            events.Add(new ClipEvent { state = Animator.StringToHash(state), at = normalizedTime, call = call });
            return this;
        }

        void LateUpdate() {
            if (legacy != null) {
                foreach (ClipEvent e in events.ToArray()) {
                    AnimationState clip = legacy[Animator.NameOf(e.state)];
                    if (clip == null || !clip.enabled || clip.normalizedTime < e.at) e.fired = false;
                    else if (!e.fired) {
                        e.fired = true;
                        e.call();
                    }
                }
                return;
            }
            if (animator == null || !animator.isActiveAndEnabled) return;
            AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);
            if (info.shortNameHash != lastState || info.normalizedTime < lastTime) {
                foreach (ClipEvent e in events) e.fired = false;
            }
            lastState = info.shortNameHash;
            lastTime = info.normalizedTime;
            foreach (ClipEvent e in events.ToArray()) {
                if (e.state == info.shortNameHash && !e.fired && info.normalizedTime >= e.at) {
                    e.fired = true;
                    e.call();
                }
            }
        }
    }
}
