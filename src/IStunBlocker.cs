/// <summary>
/// Exposes a read-only flag that tells callers whether stunning is currently allowed.
/// </summary>
public interface IStunBlocker
{
    bool CanStun { get; }
}
