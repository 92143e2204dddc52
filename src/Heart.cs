using UnityEngine;

/// <summary>
/// Pooled hearts rising over a guard in love. They follow the given transform while the particle
/// system emits; once disabled the last hearts fade and the effect returns to the pool.
/// </summary>
public class Heart : ObjectPoolItem {
	public ParticleSystem hearts;

	private Transform tf;
	private Transform objectToFollow;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<Heart>(this);
		tf = transform;
	}

	void Update() {
		if (objectToFollow != null)
			tf.position = objectToFollow.position;

		// The effect stays claimed until the last heart has faded.
		if (!hearts.IsAlive())
			enabled = false;
	}

	void OnDisable() {
		objectToFollow = null;

		if (Singleton<EffectsPool>.Exists)
			Singleton<EffectsPool>.Instance.Release<Heart>(this);
	}

	public void SetObjectToFollow(Transform objectToFollow) {
		this.objectToFollow = objectToFollow;
		tf.position = objectToFollow.position;
	}

	public void EnableParticleSystem() {
		hearts.Play();
		enabled = true;
	}

	public void DisableParticleSystem() {
		hearts.Stop();
	}
}
