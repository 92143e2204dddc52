using UnityEngine;

/// <summary>
/// Pooled burst where an enemy appears: the particles play once at the position given, and the
/// effect disables itself and returns to the pool when they have faded. VisualEnemy shows the
/// enemy's renderers while it plays.
/// </summary>
public class ShowEnemyEffect : ObjectPoolItem {
	public ParticleSystem particles;

	private Transform tf;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<ShowEnemyEffect>(this);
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
			Singleton<EffectsPool>.Instance.Release<ShowEnemyEffect>(this);
	}

	public void SetPosition(Vector3 position) {
		tf.position = position;
	}
}
