/// <summary>
/// Subclass of TargetRotationGuard with no members of its own; LineUp finds it by this type.
/// </summary>
public class HeadLeftRight : TargetRotationGuard
{
}
