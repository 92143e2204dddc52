/// <summary>
/// Exposes a read-only IStun instance so callers can reach stun behavior indirectly.
/// </summary>
internal interface IStunReference
{
    IStun IStun { get; }
}
