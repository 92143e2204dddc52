/// <summary>
/// Timer modes with the same names and values as TimeMode, from zero to four.
/// </summary>
public enum TimerMode
{
    time = 0,
    unscaledTime = 1,
    ninjaTime = 2,
    guardTime = 3,
    environmentTime = 4
}
