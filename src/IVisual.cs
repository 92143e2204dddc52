/// <summary>
/// Visual contract with visibility flags, initialization, and kill and resurrect operations for
/// visuals.
/// </summary>
public interface IVisual
{
    bool IsVisible { get; }
    bool IsHidden { get; }

    void Initialize();
    void VisualKill();
    void VisualResurrect();
}
