/// <summary>
/// Subclass of TargetRotationGuard that adds no members and differs only by type.
/// </summary>
public class HeadUpDown : TargetRotationGuard
{
}
