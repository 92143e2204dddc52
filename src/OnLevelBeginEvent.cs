/// <summary>
/// Level-start actions from None to Skip; numerically, ShowLevelAndGoal equals ShowLevel plus
/// ShowGoal (1 + 2 = 3).
/// </summary>
public enum OnLevelBeginEvent
{
    None          = 0,
    ShowLevel     = 1,
    ShowGoal      = 2,
    ShowLevelAndGoal = 3,
    Skip          = 4
}
