/// <summary>
/// Ray layout choices, circular or straight, with Circular as the zero default.
/// </summary>
public enum RayDistributionType
{
    Circular = 0,
    Straight = 1
}
