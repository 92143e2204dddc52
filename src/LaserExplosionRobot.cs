/// <summary>
/// Pooled blast where a robot's laser lands.
/// </summary>
public class LaserExplosionRobot : PooledLaserExplosion<LaserExplosionRobot> {
}
