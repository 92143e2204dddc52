/// <summary>
/// Stun contract that triggers a stun and reports whether the implementer is currently stunned.
/// </summary>
public interface IStun
{
    bool IsStunned { get; }
    void Stun();
}
