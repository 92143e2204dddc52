/// <summary>
/// Externally updateable contract that can reapply its last transformation on request.
/// </summary>
internal interface ISpotlight : IUpdateable
{
    void ApplyLastTransformation();
}
