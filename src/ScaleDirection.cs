/// <summary>
/// Scaling direction, up or down, where Up is zero and so the default.
/// </summary>
public enum ScaleDirection
{
    Up = 0,
    Down = 1
}
