/// <summary>
/// Shows or hides three separate parts one at a time, or hides all of them normally or by force.
/// </summary>
public interface ITripleHideable
{
    void ShowFirst();
    void HideFirst();
    void ShowSecond();
    void HideSecond();
    void ShowThird();
    void HideThird();

    void HideAll();
    void ForceHideAll();
}
