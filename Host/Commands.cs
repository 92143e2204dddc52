// The Host's commands: the player's input (frames, seconds, click, drag, hold, down, move, up, key),
// the editor's context menu (menu) and inspector tick (enable) and a look at the screen (show). Taps
// and drags go to a GameObject's handlers as Unity's input module sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host {
    /// <summary>
    /// Turns command lines into scene actions through PlayerLoop. Pointer commands build a
    /// PointerEventData and send it to handlers through ExecuteEvents, running frames between the
    /// steps so the press, drag and release each land in a frame of their own. The actions are
    /// public static and need no instance; only Run, the text Drag and Show use the instance
    /// writer.
    /// </summary>
    public sealed class Commands {
        /// <summary>
        /// The number of equal steps each drag or move is cut into, each with a frame of its own; a
        /// move from (0,0) to (100,50) goes in steps of (10,5).
        /// </summary>
        const int DragSteps = 10;
        readonly TextWriter output;

        /// The fingers kept down across commands (down, move, up), by the object each pressed.
        static readonly Dictionary<GameObject, PointerEventData> fingers = new Dictionary<GameObject, PointerEventData>();

        public Commands(TextWriter output) {
            this.output = output;
        }

        /// Runs one command line; false on "quit".
        public bool Run(string line) {
            // Splitting drops empty entries, so a run of spaces gives no empty argument. A
            // multi-word object name is joined back by Rest with single spaces, so a name
            // containing two spaces in a row can't be found.
            string[] parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without an echo and still return
            // true, so the script goes on.
            if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
            output.WriteLine("> " + line.Trim());
            // Only argument, format and index errors are caught and printed. These cover a missing
            // object (Find throws ArgumentException), a bad number, or too few words: "frames"
            // alone reads parts[1] past the end. Other exceptions, such as those from handlers or
            // menu methods, pass to the caller.
            try {
                switch (parts[0]) {
                    case "quit": PlayerLoop.Quit(); return false;
                    case "frames": PlayerLoop.Frames(int.Parse(parts[1])); break;
                    case "seconds": PlayerLoop.Seconds(Number(parts[1])); break;
                    case "click": Click(Find(Rest(parts, 1))); break;
                    // hold PATH SECONDS: the last word is the time, and everything between is the
                    // name or path, which may contain spaces.
                    case "hold": Hold(Find(Rest(parts, 1, 1)), Number(parts[parts.Length - 1])); break;
                    case "drag": Drag(parts); break;
                    case "down": Down(Find(Rest(parts, 1))); break;
                    // move PATH X Y: the last two words are the screen point, and the words before
                    // them are the object.
                    case "move": Move(Find(Rest(parts, 1, 2)), new Vector2(Number(parts[parts.Length - 2]), Number(parts[parts.Length - 1]))); break;
                    case "up": Up(Find(Rest(parts, 1))); break;
                    // The object name here is a single word, while the label takes all the
                    // remaining words, so a label may contain spaces but the object name can't;
                    // enable reads its object the same way.
                    case "menu": Menu(Find(parts[1]), parts[2], Rest(parts, 3)); break;
                    case "enable": Enable(Find(parts[1]), parts[2]); break;
                    case "key": Key(parts[1]); break;
                    case "show": Show(Find(Rest(parts, 1))); break;
                    // An unknown command is only reported and still returns true.
                    default: output.WriteLine("unknown command: " + parts[0]); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException) {
                output.WriteLine(e.Message);
            }
            return true;
        }

        /// <summary>
        /// Invariant culture makes "0.5" parse the same on every locale; "0,5" throws
        /// FormatException, which Run prints.
        /// </summary>
        static float Number(string s) {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Joins the words from index from, leaving off the last dropLast. For example,
        /// ["hold","Start","Button","2"] with from 1 and dropLast 1 gives "Start Button". With too
        /// few words the count goes negative and string.Join throws ArgumentOutOfRangeException, an
        /// ArgumentException that Run reports.
        /// </summary>
        static string Rest(string[] parts, int from, int dropLast = 0) {
            return string.Join(" ", parts, from, parts.Length - from - dropLast);
        }

        #region Finding objects
        /// A GameObject by name, or by a path a/b/c ending at it; active objects first.
        public static GameObject Find(string path) {
            // Walks every object under every root, including inactive ones, in hierarchy order. It
            // returns the first active match at once and keeps the first inactive match as a
            // fallback. Names compare exactly and case-sensitively. A path need not start at a
            // root: "b/c" matches any c whose parent is named b.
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

        /// <summary>
        /// Compares the names from the last backward while stepping up the parents, and fails if
        /// the parents run out first. For names [Panel, OK] and an OK under Panel under Canvas: OK
        /// matches, then Panel matches, giving true; Canvas is never checked.
        /// </summary>
        static bool Matches(Transform t, string[] names) {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent) {
                if (t == null || t.gameObject.name != names[i]) return false;
            }
            return true;
        }
        #endregion

        #region Pointer
        /// <summary>
        /// A RectTransform's world position is taken as the screen point, which matches a
        /// screen-space overlay canvas. Other objects are projected through the main camera,
        /// dropping depth. With no main camera the press lands at (0,0).
        /// </summary>
        static Vector2 ScreenPosition(GameObject go) {
            if (go.transform is RectTransform) return go.transform.position;
            Camera cam = Camera.main;
            return cam != null ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : Vector2.zero;
        }

        /// <summary>
        /// pointerDown goes up the hierarchy from the target, and whichever object handled it takes
        /// the press. If none did, the nearest click handler takes it, so a click can still fire on
        /// release. rawPointerPress keeps the object actually touched. The nearest drag handler is
        /// recorded and sent initializePotentialDrag, but the drag itself only begins in MoveTo.
        /// </summary>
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

        /// <summary>
        /// Up goes to the object holding the press. The click needs three things: eligibleForClick
        /// still set (MoveTo clears it), a press holder, and that holder being the target's nearest
        /// click handler. So a pointerDown handler that isn't the click handler means no click.
        /// pointerPress is cleared afterwards.
        /// </summary>
        static void Release(GameObject target, PointerEventData data) {
            ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            if (data.eligibleForClick && data.pointerPress == clickHandler && clickHandler != null) ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
            data.pointerPress = null;
        }

        /// Whether a pointer can reach the object, as Unity's graphic raycaster sees it: active, its
        /// graphic a raycast target, the nearest raycaster above it enabled, and no disabled canvas or
        /// CanvasGroup that blocks no raycasts above it.
        static bool Reachable(GameObject target) {
            if (!target.activeInHierarchy) return false;
            Graphic graphic = target.GetComponent<Graphic>();
            if (graphic != null && !graphic.raycastTarget) return false;
            // Once a CanvasGroup with ignoreParentGroups is passed, the groups higher up no longer
            // count.
            bool groupsCount = true;
            bool raycasterFound = false;
            for (Transform t = target.transform; t != null; t = t.parent) {
                Canvas canvas = t.GetComponent<Canvas>();
                // Every canvas up to the root must be enabled.
                if (canvas != null && !canvas.enabled) return false;
                GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
                // Only the nearest raycaster decides; a disabled one higher up, above an enabled
                // one, is not looked at.
                if (!raycasterFound && raycaster != null) {
                    if (!raycaster.enabled) return false;
                    raycasterFound = true;
                }
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (groupsCount && group != null && group.enabled) {
                    if (!group.blocksRaycasts) return false;
                    if (group.ignoreParentGroups) groupsCount = false;
                }
            }
            return true;
        }

        /// <summary>
        /// When the target can't be reached, this prints a note to Console.Out rather than the
        /// instance writer. It still advances one frame, then returns true so the caller stops.
        /// </summary>
        static bool Refuse(GameObject target) {
            if (Reachable(target)) return false;
            Console.Out.WriteLine("nothing to touch at " + target.name + " (inactive, not a raycast target or not blocking raycasts)");
            PlayerLoop.Frame();
            return true;
        }

        /// A tap: down, a frame, up and click, a frame.
        public static void Click(GameObject target) {
            if (Refuse(target)) return;
            PointerEventData data = Press(target, ScreenPosition(target));
            // This frame lets handlers see the press on its own before up and click.
            PlayerLoop.Frame();
            Release(target, data);
            PlayerLoop.Frame();
        }

        /// A press held for that many seconds, then released where it began.
        public static void Hold(GameObject target, float seconds) {
            if (Refuse(target)) return;
            PointerEventData data = Press(target, ScreenPosition(target));
            // Time passes with the pointer still down. Since no move is sent, eligibleForClick
            // stays set and the release can still click.
            PlayerLoop.Seconds(seconds);
            Release(target, data);
            PlayerLoop.Frame();
        }

        /// <summary>
        /// The third word from the end decides the form: if it parses as a number there are three
        /// numbers (X Y S), otherwise two. "drag Slider 300 200 1.5" gives a target of (300,200)
        /// and a hold of 1.5, while "drag Slider 300 200" gives (300,200) and no hold. So an object
        /// name ending in a numeric word, followed by X Y, is read as X Y S.
        /// </summary>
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
            PointerEventData data = Press(target, ScreenPosition(target));
            // The press gets a frame of its own before the first drag step.
            PlayerLoop.Frame();
            MoveTo(target, data, to);
            // This time passes with the pointer still down at the end point, before end drag and
            // up.
            if (holdSeconds > 0f) PlayerLoop.Seconds(holdSeconds);
            Lift(target, data);
        }

        /// A finger pressed on the object and kept down.
        public static void Down(GameObject target) {
            if (Refuse(target)) return;
            // Kept in a static map keyed by the object pressed, so later move and up commands,
            // even from another Commands, must name that same object. Only one finger fits per
            // object: a second down on it replaces the first without releasing it.
            fingers[target] = Press(target, ScreenPosition(target));
            PlayerLoop.Frame();
        }

        /// The finger kept down on the object, dragged to the screen point.
        public static void Move(GameObject target, Vector2 to) {
            // Starts from where the finger is now, so successive moves chain. With no finger down
            // on the object, Finger throws ArgumentException, which Run reports.
            MoveTo(target, Finger(target), to);
        }

        /// The finger kept down on the object, lifted.
        public static void Up(GameObject target) {
            // The finger is removed before Lift, so it is gone even if a handler throws.
            PointerEventData data = Finger(target);
            fingers.Remove(target);
            Lift(target, data);
        }

        static PointerEventData Finger(GameObject target) {
            if (!fingers.TryGetValue(target, out PointerEventData data)) throw new ArgumentException("no finger down on " + target.name);
            return data;
        }

        /// Drag steps from where the finger is to the screen point, a frame each; the first begins the
        /// drag.
        static void MoveTo(GameObject target, PointerEventData data, Vector2 to) {
            // Each step is a tenth of the way; from (100,100) to (200,50), each step is (10,-5).
            Vector2 from = data.position;
            Vector2 step = (to - from) / DragSteps;
            // Any movement cancels the click, so a drag, or a down, move and up, never clicks,
            // even when it ends on the press object.
            data.eligibleForClick = false;
            for (int i = 1; i <= DragSteps; i++) {
                data.delta = step;
                data.position = from + step * i;
                Input.mousePosition = data.position;
                // Begin drag fires on the first step with no drag threshold, and only once per
                // press: dragging stays true until Lift, so later moves on a held finger skip it.
                if (!data.dragging && data.pointerDrag != null) {
                    data.dragging = true;
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
                }
                if (data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                // Exit goes to the target once, on the first step whose point leaves its
                // rectangle, and nothing is sent on re-entry. An object without a RectTransform
                // contains every point, so it never gets exit.
                if (data.pointerEnter == target && !Contains(target, data.position)) {
                    data.pointerEnter = null;
                    ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler);
                }
                PlayerLoop.Frame();
            }
            // Delta is reset, so the release that follows reports no movement.
            data.delta = Vector2.zero;
        }

        /// End drag, if dragging, then up.
        static void Lift(GameObject target, PointerEventData data) {
            // End drag is sent only if a drag began. A down then up with no move skips it, and
            // since the press is still eligible it can click.
            if (data.dragging && data.pointerDrag != null) ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            Release(target, data);
            PlayerLoop.Frame();
        }

        /// <summary>
        /// Treats the world corners as screen coordinates, with corners[0] bottom-left and
        /// corners[2] top-right, edges inclusive.
        /// </summary>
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
                // A single digit names a top-row key, so "5" becomes Alpha5; without this,
                // Enum.Parse would read "5" as the numeric value 5. Other names parse
                // case-insensitively, so "space" gives Space. An unknown name throws
                // ArgumentException before any key goes down.
                string n = name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name;
                keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), n, true));
            }
            // For "LeftControl+S": LeftControl goes down, a frame runs, then S goes down and a
            // frame runs, and both are released with a final frame. A single key is pressed, given
            // a frame, then released and given a frame.
            for (int i = 0; i < keys.Count - 1; i++) Input.PressKey(keys[i]);
            if (keys.Count > 1) PlayerLoop.Frame();
            Input.PressKey(keys[keys.Count - 1]);
            PlayerLoop.Frame();
            foreach (KeyCode k in keys) Input.ReleaseKey(k);
            PlayerLoop.Frame();
        }
        #endregion

        #region Context menu and inspector
        /// Runs the item with that label of the object's component of that type, as the editor's
        /// context menu does.
        public static void Menu(GameObject go, string component, string label) {
            // Matches on the class name alone, without namespace. It walks base classes so items
            // declared on a parent, private ones too, are found. A component without the label
            // lets the next one of that name be tried. The first match is invoked with no
            // arguments. Exceptions thrown inside the method arrive wrapped in
            // TargetInvocationException, which Run doesn't catch.
            foreach (Component c in go.GetComponents<Component>()) {
                if (c.GetType().Name != component) continue;
                for (Type t = c.GetType(); t != null; t = t.BaseType) {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        ContextMenu item = m.GetCustomAttribute<ContextMenu>();
                        if (item == null || item.menuItem != label) continue;
                        m.Invoke(c, null);
                        PlayerLoop.Frame();
                        return;
                    }
                }
            }
            throw new ArgumentException("no context menu item " + label + " on " + component + " of " + go.name);
        }

        /// Ticks the object's component of that type on, as a developer does in the inspector.
        public static void Enable(GameObject go, string component) {
            // Only the first Behaviour with that class name is ticked. If it is already enabled, a
            // frame still runs. Components that aren't Behaviours, such as Renderer, are never
            // found.
            foreach (Behaviour b in go.GetComponents<Behaviour>()) {
                if (b.GetType().Name != component) continue;
                b.enabled = true;
                PlayerLoop.Frame();
                return;
            }
            throw new ArgumentException("no component " + component + " on " + go.name);
        }
        #endregion

        #region Show
        void Show(GameObject go) {
            Transform t = go.transform;
            output.WriteLine(go.name + (go.activeInHierarchy ? " active" : " inactive") + " position " + t.position + " rotation " + t.eulerAngles);
            foreach (Component c in go.GetComponents<Component>()) {
                // A plain Transform is skipped because the header gives its position and rotation;
                // a RectTransform is still listed.
                if (c is Transform && !(c is RectTransform)) continue;
                output.WriteLine("  " + c.GetType().Name + Describe(c));
            }
        }

        static string Describe(Component c) {
            var parts = new List<string>();
            if (c is Behaviour b) parts.Add("enabled=" + b.enabled);
            if (c is Renderer r) parts.Add("enabled=" + r.enabled + " material=" + Value(r.sharedMaterial));
            if (c is Animator animator) parts.Add("state=" + animator.CurrentStateName());
            Type type = c.GetType();
            // Types from the same assembly as Component also list their own public readable
            // properties. Indexers, Matrix4x4 and obsolete properties are left out, and getters
            // that throw are skipped through the catch. Other types list public fields only,
            // inherited ones included.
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
            // Gives "" when there is nothing to show, otherwise a leading space so the output
            // reads "Name a=1 b=2".
            return parts.Count == 0 ? "" : " " + string.Join(" ", parts);
        }

        static string Value(object v) {
            // Unity objects are tested first and compared with ==, so one that == reports as null
            // prints "null" even when the reference isn't null. The rest print by name.
            if (v is UnityEngine.Object o) return o == null ? "null" : o.name;
            if (v == null) return "null";
            if (v is string s) return "\"" + s + "\"";
            // A float shows at most three decimals: 0.12345 gives "0.123" and 2 gives "2".
            if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
            // Lists and arrays print item by item through Value, so a float[] {1, 0.5} gives "[1,
            // 0.5]".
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
