/// <summary>
/// Contract for showing something for a duration given in seconds as a float.
/// </summary>
public interface IShowForSeconds
{
    void ShowForSeconds(float seconds);
}
