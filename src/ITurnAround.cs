/// <summary>
/// Turn-around contract that takes a speed, with a read-only flag reporting whether it is enabled.
/// </summary>
internal interface ITurnAround
{
    bool Enabled { get; }
    void TurnAround(float speed);
}
