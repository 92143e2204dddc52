/// <summary>
/// Exposes a weapon's range to callers as a read-only floating-point value.
/// </summary>
internal interface IWeaponRange
{
    float Range { get; }
}
