/// <summary>
/// Priority levels at 0, 50 and 100, so they compare numerically in rank order.
/// </summary>
public enum Priority
{
    Low    =   0,
    Medium =  50,
    High   = 100
}
