/// <summary>
/// Relative positions; None is -1, so the zero default is InFrontOf, not None.
/// </summary>
public enum Position
{
    None = -1,
    InFrontOf = 0,
    Behind,
    Left,
    Right,
    Above,
    Below
}
