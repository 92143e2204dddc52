/// <summary>
/// Two speed states, slow and fast, with Slow as the zero default.
/// </summary>
public enum SpeedState
{
    Slow = 0,
    Fast
}
