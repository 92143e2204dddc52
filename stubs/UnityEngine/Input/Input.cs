// Stand-in for Unity's UnityEngine.Input, KeyCode, Touch and TouchPhase: the keys, mouse buttons and
// touches are data the Host sets; a press shows as down in the next frame and as up in the frame after
// its release. The Horizontal and Vertical axes come from the arrow and WASD keys.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode {
        Space = 32, Alpha0 = 48, Alpha1 = 49, Alpha5 = 53,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, U = 117, V = 118, W = 119, X = 120, Z = 122,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324,
    }

    public enum TouchPhase { Moved = 1 }

    public struct Touch {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> upFrame = new Dictionary<KeyCode, int>();
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }

        public static int touchCount {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index) {
            return touches[index];
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return downFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return upFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

        /// <summary>
        /// Unlike Unity, which smooths GetAxis with the axis's sensitivity and gravity, this stub
        /// returns the raw value of -1, 0 or 1.
        /// </summary>
        public static float GetAxis(string axisName) {
            return GetAxisRaw(axisName);
        }

        public static float GetAxisRaw(string axisName) {
            switch (axisName) {
                case "Horizontal": return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
                case "Vertical": return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
                // An axis name that is not Horizontal or Vertical gives 0 in this stub, while
                // Unity throws an ArgumentException for an axis that is not set up.
                default: return 0f;
            }
        }

        static float Axis(KeyCode a, KeyCode b) {
            return held.Contains(a) || held.Contains(b) ? 1f : 0f;
        }

        #region What the Host sets
        internal static void PressKey(KeyCode key) {
            held.Add(key);
            downFrame[key] = Time.frameCount + 1;
        }

        internal static void ReleaseKey(KeyCode key) {
            held.Remove(key);
            upFrame[key] = Time.frameCount + 1;
        }

        internal static void SetTouches(IEnumerable<Touch> current) {
            touches.Clear();
            touches.AddRange(current);
        }

        internal static void ResetInput() {
            held.Clear();
            downFrame.Clear();
            upFrame.Clear();
            touches.Clear();
            mousePosition = Vector3.zero;
        }
        #endregion
    }
}
