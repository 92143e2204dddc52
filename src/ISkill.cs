/// <summary>
/// Skill contract to charge, activate or disable a skill, with a flag for charging.
/// </summary>
public interface ISkill
{
    bool IsCharging { get; }

    void Charge();
    void Activate();

    void Disable();
}
