/// <summary>
/// Contract for showing and hiding a visual indicator of the stunned state.
/// </summary>
public interface IStunIndicator
{
    void ShowStunIndicator();
    void HideStunIndicator();
}
