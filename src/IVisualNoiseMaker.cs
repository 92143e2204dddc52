/// <summary>
/// Single-method contract that triggers a visual noise effect and takes no arguments.
/// </summary>
internal interface IVisualNoiseMaker
{
    void MakeVisualNoise();
}
