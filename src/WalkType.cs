/// <summary>
/// Walk styles, forward or by direction, with Forward as the zero default.
/// </summary>
public enum WalkType
{
    Forward = 0,
    Direction
}
