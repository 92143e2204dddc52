/// <summary>
/// Minion control scheme, joystick or touch pad, with Joystick as the zero default.
/// </summary>
public enum MinionCtrlType
{
    Joystick = 0,
    PadTouch = 1
}
