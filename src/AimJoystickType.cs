/// <summary>
/// How the player aims: with the aim joystick or with the action button.
/// </summary>
public enum AimJoystickType {
	Joystick = 0,
	ActionButton
}
