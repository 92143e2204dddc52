using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Chooses which joystick the HUD offers, the floating one or the free-form one, and switches the
/// aim joystick on while a skill is aimed. Only the joysticks the scene holds are touched.
/// </summary>
public class JoystickManager : Singleton<JoystickManager>
{
	/// <summary>
	/// The objects holding each joystick's touch area, switched on and off as a whole.
	/// </summary>
	public GameObject floatingJoystick;
	public GameObject freeFormJoystick;

	void Awake()
	{
		CacheSingleton(this);
	}

	public void SelectFloatingJoystick()
	{
		if (floatingJoystick)
			floatingJoystick.SetActive(true);
		if (freeFormJoystick)
			freeFormJoystick.SetActive(false);
	}

	public void SelectFreeFormJoystick()
	{
		if (floatingJoystick)
			floatingJoystick.SetActive(false);
		if (freeFormJoystick)
			freeFormJoystick.SetActive(true);
	}

	/// <summary>
	/// On: the aim joystick takes over the finger the player aims with, if it is down: the one on
	/// the floating joystick, or, when the player chose to aim with the action button, the one that
	/// pressed it. Off: it lets go of that finger, and the floating joystick steers again.
	/// </summary>
	public void SetAimJoystickEnabledState(bool isEnabled)
	{
		if (!Singleton<AimJoystick>.Exists)
			return;

		AimJoystick aimJoystick = Singleton<AimJoystick>.Instance;
		if (isEnabled)
		{
			PointerEventData aimPointer = null;
			if (Singleton<AimManager>.Instance.aimJoystickType == AimJoystickType.ActionButton)
				aimPointer = Singleton<ActionButtonManager>.Instance.EventData;
			else if (Singleton<FloatingJoystick>.Exists)
				aimPointer = Singleton<FloatingJoystick>.Instance.EventData;
			if (aimPointer != null)
				aimJoystick.Initialize(aimPointer);
			aimJoystick.Enable();
		}
		else
		{
			aimJoystick.Disable();
			aimJoystick.Reset();
		}
	}
}
