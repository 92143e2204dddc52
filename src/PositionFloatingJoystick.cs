/*
 * Turns a touch area into a floating joystick. On pointer down during play, it moves the joystick
 * parent to the touch point and enables FloatingJoystick with that event. Unless the aim joystick
 * is active, it also raises the canvas group to onAlpha. Only the first pointer is tracked: its
 * event object is stored and compared by reference on release. That release disables the joystick
 * and fades back to offAlpha. Show and Hide, the IHideable side, only set the alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PositionFloatingJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IHideable
{
    private FloatingJoystick floatingJoystick;

    private PointerEventData eventData;

    private CanvasGroup canvasGroup;

    public RectTransform joystickParent;

    [Range(0f, 1f)]
    public float offAlpha;

    [Range(0f, 1f)]
    public float onAlpha;

    private int cnt;


    private void Awake()
    {
        floatingJoystick = GetComponentInChildren<FloatingJoystick>();
        canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = offAlpha;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!Singleton<GameplayManager>.ExistsNoSearch ||
            !Singleton<GameplayManager>.Instance.IsPlaying)
        {
            return;
        }

        // A second finger pressed while one is held is ignored, so the joystick stays under the
        // first touch.
        if (this.eventData == null)
        {
            this.eventData = eventData;
            joystickParent.position = eventData.position;
            floatingJoystick.Enable(eventData);

            // While the aim joystick is enabled, movement still works but the joystick stays at
            // offAlpha.
            if (!Singleton<AimJoystick>.Instance.enabled)
            {
                Show();
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Only the release of the pointer that started the joystick stops it; other fingers'
        // releases, and ones pressed while not playing, are ignored.
        if (this.eventData != eventData)
        {
            return;
        }

        this.eventData = null;
        floatingJoystick.Disable();
        Hide();
    }

    public void Show()
    {
        // With no pointer held there is nothing to show, so a Show call from elsewhere cannot
        // reveal an idle joystick.
        if (eventData == null)
        {
            return;
        }

        if (!canvasGroup)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = onAlpha;
    }

    public void Hide()
    {
        // Hide can be called through IHideable before Awake has cached the canvas group, so the
        // component is fetched here when it is missing.
        if (!canvasGroup)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = offAlpha;
    }
}
