/// <summary>
/// Contract for enabling and disabling a weapon core, with both calls taking no arguments.
/// </summary>
internal interface IWeaponCore
{
    void EnableCore();
    void DisableCore();
}
