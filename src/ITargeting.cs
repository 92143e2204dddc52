/// <summary>
/// Contract for starting and stopping targeting, with both calls taking no arguments.
/// </summary>
public interface ITargeting
{
    void StartTargeting();
    void StopTargeting();
}
