// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, EventSystem, the event data and the
// pointer and drag handler interfaces, and ExecuteEvents, which the Host uses to deliver a tap, a drag
// or a hold to a GameObject's handlers as Unity's input module does.
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
    public abstract class UIBehaviour : MonoBehaviour {
        public virtual bool IsActive() {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour {
        public static EventSystem current { get; set; }

        /// <summary>
        /// Here the most recently enabled EventSystem becomes current, while Unity keeps a list of
        /// enabled systems and reports the first one.
        /// </summary>
        void OnEnable() {
            current = this;
        }

        /// <summary>
        /// When the current system is disabled, current becomes null here even if another system is
        /// enabled, whereas Unity falls back to the next enabled one.
        /// </summary>
        void OnDisable() {
            if (current == this) current = null;
        }
    }

    public class BaseEventData {
        /// <summary>
        /// This stub ignores the eventSystem argument, while Unity's BaseEventData keeps it and
        /// uses it for members such as selectedObject.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) {
        }
    }

    public class PointerEventData : BaseEventData {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
        public bool eligibleForClick { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
        public GameObject pointerDrag { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public static class ExecuteEvents {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        static T Pointer<T>(BaseEventData data) where T : BaseEventData { return (T)data; }

        public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(Pointer<PointerEventData>(d));
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(Pointer<PointerEventData>(d));
        public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(Pointer<PointerEventData>(d));
        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(Pointer<PointerEventData>(d));
        public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, d) => h.OnInitializePotentialDrag(Pointer<PointerEventData>(d));
        public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag(Pointer<PointerEventData>(d));
        public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag(Pointer<PointerEventData>(d));
        public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag(Pointer<PointerEventData>(d));

        static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler {
            var found = new List<T>();
            if (go == null || !go.activeInHierarchy) return found;
            foreach (Component c in go.components.ToArray()) {
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) found.Add(handler);
            }
            return found;
        }

        /// Calls the handlers of that kind on the object; true when there was one.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
            List<T> handlers = Handlers<T>(target);
            foreach (T handler in handlers) {
                try { functor(handler, eventData); }
                catch (System.Exception e) { Debug.LogException(e); }
            }
            return handlers.Count > 0;
        }

        /// Sends the event to the first object, from the target up its parents, that handles it.
        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
            GameObject handler = GetEventHandler<T>(root);
            if (handler != null) Execute(handler, eventData, callbackFunction);
            return handler;
        }

        public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler {
            return Handlers<T>(go).Count > 0;
        }

        public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parent) {
                if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
            }
            return null;
        }
    }
}
