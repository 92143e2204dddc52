/*
 * Receives the two aim-control choices from UI callbacks and forwards each one to AimManager, and
 * lets other code set the two toggles so that exactly one shows as checked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AimSelector : Singleton<AimSelector> {
    public Toggle joystickToggle;
    public Toggle actionButtonToggle;

	void Awake () {
        CacheSingleton(this);
    }

    public void UseJoystick() {
        AimManager.Instance.SetAimJoystickType(AimJoystickType.Joystick);
    }
    public void UseActionButton() {
        AimManager.Instance.SetAimJoystickType(AimJoystickType.ActionButton);
    }

    public void SetJoystickCheckMarks() {
        joystickToggle.isOn = true;
        actionButtonToggle.isOn = false;
    }

    public void SetActionButtonCheckMarks() {
        actionButtonToggle.isOn = true;
        joystickToggle.isOn = false;
    }

}
