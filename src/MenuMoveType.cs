/// <summary>
/// Selects whether menu movement goes by panel or by camera, with Panel as the default.
/// </summary>
public enum MenuMoveType
{
    Panel  = 0,
    Camera = 1
}
