/// <summary>
/// Pooled puff where an enemy vanishes. VisualEnemy hides the enemy's renderers while it plays.
/// </summary>
public class HideEnemyEffect : PooledParticleEffect<HideEnemyEffect> {
}
