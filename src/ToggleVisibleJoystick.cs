/*
 * Picks the joystick style from the visible-joystick flag: true selects the floating joystick,
 * false the free-form one. Start applies the saved flag, and OnValueChanged stores the new value
 * before applying it.
 */
using UnityEngine;

public class ToggleVisibleJoystick : MonoBehaviour
{
	private void Start()
	{
		if (DataManager.Instance.inGamePlayerData.visibleJoystick)
		{
			Singleton<JoystickManager>.Instance.SelectFloatingJoystick();
		}
		else
		{
			Singleton<JoystickManager>.Instance.SelectFreeFormJoystick();
		}
	}
	public void OnValueChanged(bool value)
	{
		DataManager.Instance.inGamePlayerData.visibleJoystick = value;

		if (value)
		{
			Singleton<JoystickManager>.Instance.SelectFloatingJoystick();
		}
		else
		{
			Singleton<JoystickManager>.Instance.SelectFreeFormJoystick();
		}
	}
}
