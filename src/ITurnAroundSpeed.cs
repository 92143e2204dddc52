/// <summary>
/// Exposes a readable and writable float speed for turning around.
/// </summary>
internal interface ITurnAroundSpeed
{
    float TurnAroundSpeed { get; set; }
}
