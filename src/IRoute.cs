/// <summary>
/// Exposes a readable and writable route whose type the implementer chooses.
/// </summary>
internal interface IRoute<TRoute>
{
    TRoute Route { get; set; }
}
