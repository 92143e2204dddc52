using UnityEngine;

/// <summary>
/// A pooled burst of particles: they play once at the position given, and the effect disables
/// itself and returns to the pool when they have faded. T is the effect's own type, the pool it is
/// kept in.
/// </summary>
public abstract class PooledParticleEffect<T> : ObjectPoolItem where T : ObjectPoolItem {
	public ParticleSystem particles;

	private Transform tf;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<T>(this as T);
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
			Singleton<EffectsPool>.Instance.Release<T>(this as T);
	}

	public void SetPosition(Vector3 position) {
		tf.position = position;
	}
}
