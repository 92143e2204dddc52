/// <summary>
/// Contract for objects that supply a Target value on request.
/// </summary>
public interface ITargetable
{
    Target GetTarget();
}
