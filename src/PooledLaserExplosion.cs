using UnityEngine;

/// <summary>
/// A pooled blast where a laser lands (a guard's or a robot's). Its explosion collider grows over
/// the spot, blamed on the one that fired, and the effect returns to the pool once the blast and
/// its particles are over. T is the blast's own type, the pool it is kept in.
/// </summary>
public abstract class PooledLaserExplosion<T> : ObjectPoolItem where T : ObjectPoolItem {
	public ParticleSystem particles;
	public ExplosionCollider explosionCollider;

	private Transform tf;
	private Target target;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<T>(this as T);
		tf = transform;
	}

	void OnEnable() {
		tf.position = target.position;
		particles.Play();
		// The collider grows from nothing and switches itself off at full size.
		explosionCollider.Enabled = true;
	}

	void Update() {
		if (!explosionCollider.Enabled && !particles.IsAlive())
			enabled = false;
	}

	void OnDisable() {
		if (explosionCollider != null)
			explosionCollider.Enabled = false;

		if (Singleton<EffectsPool>.Exists)
			Singleton<EffectsPool>.Instance.Release<T>(this as T);
	}

	/// <summary>
	/// The blast is placed at target when enabled; murderer and its identity go with any kill it
	/// makes.
	/// </summary>
	public void Initialize(Target target, Transform murderer, IIdentificable murdererIdentificable) {
		this.target = target;
		explosionCollider.Murderer = murderer;
		explosionCollider.MurdererIdentificable = murdererIdentificable;
		explosionCollider.CanMurderNinja = true;
	}
}
