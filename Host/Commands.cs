// The Host's commands: the player's input (frames, seconds, click, drag, hold, key) and a look at the
// screen (show). Taps and drags go to a GameObject's handlers as Unity's input module sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Host {
    public sealed class Commands {
        const int DragSteps = 10;
        readonly TextWriter output;

        public Commands(TextWriter output) {
            this.output = output;
        }

        /// Runs one command line; false on "quit".
        public bool Run(string line) {
            string[] parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            output.WriteLine("> " + line.Trim());
            try {
                switch (parts[0]) {
                    case "quit": PlayerLoop.Quit(); return false;
                    case "frames": PlayerLoop.Frames(int.Parse(parts[1])); break;
                    case "seconds": PlayerLoop.Seconds(Number(parts[1])); break;
                    case "click": Click(Find(Rest(parts, 1))); break;
                    case "hold": Hold(Find(Rest(parts, 1, 1)), Number(parts[parts.Length - 1])); break;
                    case "drag": Drag(parts); break;
                    case "key": Key(parts[1]); break;
                    case "show": Show(Find(Rest(parts, 1))); break;
                    default: output.WriteLine("unknown command: " + parts[0]); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
                output.WriteLine(e.Message);
            }
            return true;
        }

        static float Number(string s) {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        static string Rest(string[] parts, int from, int dropLast = 0) {
            return string.Join(" ", parts, from, parts.Length - from - dropLast);
        }

        #region Finding objects
        /// A GameObject by name, or by a path a/b/c ending at it; active objects first.
        public static GameObject Find(string path) {
            GameObject inactive = null;
            string[] names = path.Split('/');
            foreach (GameObject root in PlayerLoop.RootObjects()) {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) {
                    if (!Matches(t, names)) continue;
                    if (t.gameObject.activeInHierarchy) return t.gameObject;
                    if (inactive == null) inactive = t.gameObject;
                }
            }
            if (inactive == null) throw new ArgumentException("no object " + path);
            return inactive;
        }

        static bool Matches(Transform t, string[] names) {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent) {
                if (t == null || t.gameObject.name != names[i]) return false;
            }
            return true;
        }
        #endregion

        #region Pointer
        static Vector2 ScreenPosition(GameObject go) {
            if (go.transform is RectTransform) return go.transform.position;
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : Vector2.zero;
        }

        static PointerEventData Press(GameObject target, Vector2 at) {
            var data = new PointerEventData(EventSystem.current) { position = at, pressPosition = at, eligibleForClick = true, clickCount = 1, pointerEnter = target };
            Input.mousePosition = at;
            GameObject press = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            data.pointerPress = press ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.rawPointerPress = target;
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target);
            if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            return data;
        }

        static void Release(GameObject target, PointerEventData data) {
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            if (data.eligibleForClick && data.pointerPress == clickHandler && clickHandler != null) ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
            data.pointerPress = null;
        }

        /// Whether a pointer can reach the object: active, and no disabled canvas or CanvasGroup
        /// that blocks no raycasts above it, as Unity's graphic raycaster sees it.
        static bool Reachable(GameObject target) {
            if (!target.activeInHierarchy) return false;
            bool groupsCount = true;
            for (Transform t = target.transform; t != null; t = t.parent) {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && !canvas.enabled) return false;
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (groupsCount && group != null && group.enabled) {
                    if (!group.blocksRaycasts) return false;
                    if (group.ignoreParentGroups) groupsCount = false;
                }
            }
            return true;
        }

        static bool Refuse(GameObject target) {
            if (Reachable(target)) return false;
            Console.Out.WriteLine("nothing to touch at " + target.name + " (inactive or not blocking raycasts)");
            PlayerLoop.Frame();
            return true;
        }

        /// A tap: down, a frame, up and click, a frame.
        public static void Click(GameObject target) {
            if (Refuse(target)) return;
            PointerEventData data = Press(target, ScreenPosition(target));
            PlayerLoop.Frame();
            Release(target, data);
            PlayerLoop.Frame();
        }

        /// A press held for that many seconds, then released where it began.
        public static void Hold(GameObject target, float seconds) {
            if (Refuse(target)) return;
            PointerEventData data = Press(target, ScreenPosition(target));
            PlayerLoop.Seconds(seconds);
            Release(target, data);
            PlayerLoop.Frame();
        }

        void Drag(string[] parts) {
            // drag PATH X Y [S]: S seconds held at the end before the release.
            int numbers = parts.Length >= 5 && float.TryParse(parts[parts.Length - 3], NumberStyles.Float, CultureInfo.InvariantCulture, out float _) ? 3 : 2;
            float hold = numbers == 3 ? Number(parts[parts.Length - 1]) : 0f;
            Vector2 to = new Vector2(Number(parts[parts.Length - numbers]), Number(parts[parts.Length - numbers + 1]));
            Drag(Find(Rest(parts, 1, numbers)), to, hold);
        }

        /// Down on the object, begin drag, drag steps to the screen point (a frame each), end drag, up.
        public static void Drag(GameObject target, Vector2 to, float holdSeconds = 0f) {
            if (Refuse(target)) return;
            Vector2 from = ScreenPosition(target);
            PointerEventData data = Press(target, from);
            PlayerLoop.Frame();
            Vector2 step = (to - from) / DragSteps;
            bool inside = true;
            data.eligibleForClick = false;
            data.dragging = data.pointerDrag != null;
            for (int i = 1; i <= DragSteps; i++) {
                data.delta = step;
                data.position = from + step * i;
                Input.mousePosition = data.position;
                if (i == 1 && data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                if (inside && !Contains(target, data.position)) {
                    inside = false;
                    ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler);
                }
                PlayerLoop.Frame();
            }
            data.delta = Vector2.zero;
            if (holdSeconds > 0f) PlayerLoop.Seconds(holdSeconds);
            if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            Release(target, data);
            PlayerLoop.Frame();
        }

        static bool Contains(GameObject go, Vector2 point) {
            var rect = go.transform as RectTransform;
            if (rect == null) return true;
            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);
            return point.x >= corners[0].x && point.x <= corners[2].x && point.y >= corners[0].y && point.y <= corners[2].y;
        }
        #endregion

        #region Keys
        /// A key press, or a chord as "G+D": the first keys go down and are held, the last goes down a
        /// frame later; then all are released.
        public static void Key(string names) {
            var keys = new List<KeyCode>();
            foreach (string name in names.Split('+')) {
                string n = name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name;
                keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), n, true));
            }
            for (int i = 0; i < keys.Count - 1; i++) Input.PressKey(keys[i]);
            if (keys.Count > 1) PlayerLoop.Frame();
            Input.PressKey(keys[keys.Count - 1]);
            PlayerLoop.Frame();
            foreach (KeyCode k in keys) Input.ReleaseKey(k);
            PlayerLoop.Frame();
        }
        #endregion

        #region Show
        void Show(GameObject go) {
            Transform t = go.transform;
            output.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + t.position + " rotation " + t.eulerAngles);
            foreach (Component c in go.GetComponents<Component>()) {
                if (c is Transform && !(c is RectTransform)) continue;
                output.WriteLine("  " + c.GetType().Name + Describe(c));
            }
        }

        static string Describe(Component c) {
            var parts = new List<string>();
            if (c is Behaviour b) parts.Add("enabled=" + b.enabled);
            if (c is Animator animator) parts.Add("state=" + animator.CurrentStateName());
            Type type = c.GetType();
            bool engine = type.Assembly == typeof(Component).Assembly;
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                parts.Add(f.Name + "=" + Value(f.GetValue(c)));
            }
            if (engine) {
                foreach (PropertyInfo p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
                    if (p.GetIndexParameters().Length > 0 || !p.CanRead || p.PropertyType == typeof(Matrix4x4) || p.GetCustomAttribute<ObsoleteAttribute>() != null) continue;
                    try { parts.Add(p.Name + "=" + Value(p.GetValue(c))); }
                    catch (TargetInvocationException) { }
                }
            }
            return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
        }

        static string Value(object v) {
            if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
            if (v == null) return "null";
            if (v is string s) return "\"" + s + "\"";
            if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
            if (v is IList list) {
                var items = new List<string>();
                foreach (object item in list) items.Add(Value(item));
                return "[" + string.Join(", ", items) + "]";
            }
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
