using UnityEngine;

/// <summary>
/// Pooled blast where a robot's laser lands. Its explosion collider grows over the spot, blamed on
/// the robot that fired, and the effect returns to the pool once the blast and its particles are
/// over.
/// </summary>
public class LaserExplosionRobot : ObjectPoolItem {
	public ParticleSystem particles;
	public ExplosionCollider explosionCollider;

	private Transform tf;
	private Target target;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<LaserExplosionRobot>(this);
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
			Singleton<EffectsPool>.Instance.Release<LaserExplosionRobot>(this);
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
