/// <summary>
/// Contract that receives a time-to-shoot value as a float through a single setter.
/// </summary>
public interface ITimeToShootNormalized
{
    void SetTime(float timeToShoot);
}
