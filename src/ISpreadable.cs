/// <summary>
/// Enable-disable contract that also exposes a read-only minimum spread value as a float.
/// </summary>
public interface ISpreadable : IEnableDisable
{
    float MinSpread { get; }
}
