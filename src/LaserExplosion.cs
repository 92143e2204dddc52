/// <summary>
/// Pooled blast where a guard's laser lands.
/// </summary>
public class LaserExplosion : PooledLaserExplosion<LaserExplosion>, IEnablable {
	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}
}
