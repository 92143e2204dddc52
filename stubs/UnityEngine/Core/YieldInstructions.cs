// Stand-in for Unity's yield instructions: YieldInstruction, Coroutine, WaitForSeconds (scaled time),
// WaitForEndOfFrame and WaitForFixedUpdate.
using System.Collections;

namespace UnityEngine {
    public class YieldInstruction {
    }

    public sealed class Coroutine : YieldInstruction {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Child }

        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Wait wait;
        internal float resumeAt;
        internal int yieldFrame;
        internal Coroutine child;
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction {
    }
}
