/// <summary>
/// Contract for forcing an update, with a settable flag that marks external control.
/// </summary>
internal interface IUpdateable
{
    void ForceUpdate();
    bool IsControlledExternally { get; set; }
}
