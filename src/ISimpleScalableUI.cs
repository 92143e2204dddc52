/// <summary>
/// Scaling contract with only stepwise up and down, and no raw scale setter.
/// </summary>
internal interface ISimpleScalableUI
{
    void ScaleUp();
    void ScaleDown();
}
