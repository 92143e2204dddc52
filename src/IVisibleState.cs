/// <summary>
/// Exposes two read-only flags that report whether the implementer is visible or hidden.
/// </summary>
internal interface IVisibleState
{
    bool IsVisible { get; }
    bool IsHidden { get; }
}
