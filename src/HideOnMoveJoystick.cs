/*
 * Hides the hint on this object the first time the player moves the joystick while the hint is
 * visible. Start subscribes to InputEventManager only if that manager exists. After hiding the
 * hint, the handler unsubscribes itself and, for show-once tutorials, disables the tutorial
 * collider.
 */
using UnityEngine;

public class HideOnMoveJoystick : MonoBehaviour
{
    private IHideable iHideable;
    private IVisibleState iVisibleState;
    public TutorialCollider tutorialCollider;


    private void Awake()
    {
        iHideable = GetComponent<IHideable>();
        iVisibleState = GetComponent<IVisibleState>();
    }

    private void Start()
    {
        if (Singleton<InputEventManager>.Exists)
        {
            Singleton<InputEventManager>.Instance.OnStartedMovingJoystick += OnStartedMovingJoystick;
        }
    }

    private void OnStartedMovingJoystick()
    {
        if (iVisibleState.IsVisible)
        {
            iHideable.Hide();

            if (tutorialCollider.showOnlyOnce)
            {
                tutorialCollider.enabled = false;
            }

            // Unsubscribing only after a visible hide means joystick moves while the hint is
            // hidden keep the handler attached for a later showing.
            Singleton<InputEventManager>.Instance.OnStartedMovingJoystick -= OnStartedMovingJoystick;
        }
    }
}
