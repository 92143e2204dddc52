/// <summary>
/// Time source selectors that are also passed to ITime.GetDeltaTime, with time as the zero default.
/// </summary>
public enum TimeMode 
{
    time            = 0,
    unscaledTime    = 1,
    ninjaTime       = 2,
    guardTime       = 3,
    environmentTime = 4
}
