/// <summary>
/// Resettable contract that exposes a read-only integer shot count.
/// </summary>
internal interface IShotCount : IResetable
{
    int Count { get; }
}
