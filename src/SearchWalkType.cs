/// <summary>
/// Search walk order, ordered or randomized, with Ordered as the zero default.
/// </summary>
public enum SearchWalkType
{
    Ordered = 0,
    Randomize
}
