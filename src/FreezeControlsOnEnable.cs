/*
 * Pushes the three inspector flags to FreezeManager whenever the component is enabled, then
 * disables itself.
 */
using UnityEngine;

public class FreezeControlsOnEnable : MonoBehaviour
{
    public bool freezeNinjas;
    public bool freezeJoystick;
    public bool freezeActionButton;

    private void Awake()
    {
    }

    private void OnEnable()
    {
        FreezeControls();
        // Switching off at once means enabling it again, for example by reactivating the object,
        // applies the flags a second time.
        enabled = false;
    }

    private void FreezeControls()
    {
        FreezeManager.Instance.SetNinjasFreezeState(freezeNinjas);
        FreezeManager.Instance.SetJoystickFreezeState(freezeJoystick);
        FreezeManager.Instance.SetActionButtonFrozenState(freezeActionButton);
    }
}
