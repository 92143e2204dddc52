/// <summary>
/// Exposes a readable and writable floating-point size property to implementers.
/// </summary>
internal interface ISize
{
    float Size { get; set; }
}
