/// <summary>
/// Wheel background draw orders relative to all, leader and followers, with UnderAll as the
/// default.
/// </summary>
public enum WheelBackgroundOrder
{
    UnderAll = 0,
    OverAll,
    StandardOrder,
    OverLeaderBehindFollowers,
    UnderLeaderOverFollowers
}
