using UnityEngine;

/// <summary>
/// Pooled puff where an enemy vanishes: the particles play once at the position given, and the effect
/// disables itself and returns to the pool when they have faded. VisualEnemy hides the enemy's
/// renderers while it plays.
/// </summary>
public class HideEnemyEffect : ObjectPoolItem {
	public ParticleSystem particles;

	private Transform tf;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<HideEnemyEffect>(this);
		tf = transform;
	}

	void OnEnable() {
		particles.Play();
	}

	void Update() {
		if (!particles.IsAlive())
			enabled = false;
	}

	void OnDisable() {
		if (particles != null)
			particles.Stop();

		if (Singleton<EffectsPool>.Exists)
			Singleton<EffectsPool>.Instance.Release<HideEnemyEffect>(this);
	}

	public void SetPosition(Vector3 position) {
		tf.position = position;
	}
}
