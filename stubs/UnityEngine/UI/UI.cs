// Stand-in for Unity's UnityEngine.UI: Graphic, Image, Text, Selectable, Button, Toggle, Slider,
// CanvasScaler and GraphicRaycaster. Nothing is drawn; a Button invokes onClick when clicked while
// interactable, a Toggle flips isOn and a Slider's value is clamped, each invoking its event as Unity does.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    public class Graphic : UIBehaviour {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class MaskableGraphic : Graphic {
    }

    public class Image : MaskableGraphic {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : MaskableGraphic {
        public string text = "";
    }

    public class Selectable : UIBehaviour {
        public bool interactable = true;
        public Graphic targetGraphic;

        /// Interactable unless switched off here or by a CanvasGroup above it.
        public virtual bool IsInteractable() {
            if (!interactable) return false;
            for (Transform t = transform; t != null; t = t.parent) {
                CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && group.enabled) {
                    if (!group.interactable) return false;
                    if (group.ignoreParentGroups) break;
                }
            }
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// eventData is ignored here, so a click with any pointer button invokes onClick, unlike
        /// Unity, which acts only on the left button.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) {
            if (IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn {
            get { return m_IsOn; }
            set {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) {
            // As in Button, the pointer button is ignored here, so any button flips isOn, unlike
            // Unity, which acts only on the left one.
            if (IsActive() && IsInteractable()) isOn = !isOn;
        }
    }

    public class Slider : Selectable {
        [System.Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] float m_Value;

        public float value {
            get { return m_Value; }
            set {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class CanvasScaler : UIBehaviour {
        public Vector2 referenceResolution = new Vector2(800f, 600f);
    }

    public class GraphicRaycaster : UIBehaviour {
    }
}
