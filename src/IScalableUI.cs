/// <summary>
/// Contract for a UI element that scales up or down in steps, or takes a raw scale value directly.
/// </summary>
internal interface IScalableUI
{
    void ScaleUp();
    void ScaleDown();
    void SetRawScale(float scale);
}
