/// <summary>
/// Pooled burst where an enemy appears. VisualEnemy shows the enemy's renderers while it plays.
/// </summary>
public class ShowEnemyEffect : PooledParticleEffect<ShowEnemyEffect> {
}
