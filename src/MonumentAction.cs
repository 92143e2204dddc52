/// <summary>
/// Monument actions, rotate or show next, with Rotate as the zero default.
/// </summary>
public enum MonumentAction 
{
    Rotate = 0,
    ShowNext
}
