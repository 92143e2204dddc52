/// <summary>
/// Modifier kinds; Random is zero, so an unassigned field defaults to Random.
/// </summary>
public enum Modifier
{
    Random = 0,
    Constant,
    PingPong,
    Circle,
    RestrictedPingPong
}
