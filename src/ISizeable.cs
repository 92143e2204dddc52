/// <summary>
/// Contract for applying a floating-point size through a single setter method.
/// </summary>
internal interface ISizeable
{
    void SetSize(float size);
}
