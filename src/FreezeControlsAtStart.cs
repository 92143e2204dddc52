/*
 * At Start, freezes the ninjas and the action button through FreezeManager while leaving the
 * joystick unfrozen.
 */
using UnityEngine;

public class FreezeControlsAtStart : MonoBehaviour
{
    private void Start()
    {
        FreezeManager.Instance.SetNinjasFreezeState(true);
        FreezeManager.Instance.SetJoystickFreezeState(false);
        FreezeManager.Instance.SetActionButtonFrozenState(true);
    }
}
