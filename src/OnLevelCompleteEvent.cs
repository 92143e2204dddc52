/// <summary>
/// Level-completion actions: none, show the level, or take a screenshot, with None as the default.
/// </summary>
public enum OnLevelCompleteEvent
{
    None = 0,
    ShowLevel = 1,
    TakeScreenshot = 2
}
