using UnityEngine;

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
	/// On: the aim joystick takes over the finger already on the floating joystick, if any.
	/// Off: it lets go of that finger, and the floating joystick steers again.
	/// </summary>
	public void SetAimJoystickEnabledState(bool isEnabled)
	{
		if (!Singleton<AimJoystick>.Exists)
			return;

		AimJoystick aimJoystick = Singleton<AimJoystick>.Instance;
		if (isEnabled)
		{
			if (Singleton<FloatingJoystick>.Exists && Singleton<FloatingJoystick>.Instance.EventData != null)
				aimJoystick.Initialize(Singleton<FloatingJoystick>.Instance.EventData);
			aimJoystick.Enable();
		}
		else
		{
			aimJoystick.Disable();
			aimJoystick.Reset();
		}
	}
}
