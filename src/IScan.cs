/// <summary>
/// Contract for starting a normal or a wide scan, and for stopping scanning.
/// </summary>
public interface IScan
{
    void StartWideScan();
    void StartScan();
    void StopScan();
}
