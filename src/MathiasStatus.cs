/// <summary>
/// Status values in which zero, the default, means Completed rather than not started.
/// </summary>
public enum MathiasStatus
{
    Completed   = 0,
    Running     = 1,
    Stopped     = 2,
    Unavailable = 3
}
