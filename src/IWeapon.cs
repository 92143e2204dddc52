/// <summary>
/// Weapon contract with charge and fire calls, plus flags for charging, firing, or either one.
/// </summary>
internal interface IWeapon
{
    bool IsChargingOrFiring { get; }
    bool IsCharging { get; }
    bool IsFiring { get; }

    void Charge();
    void Fire();
}
