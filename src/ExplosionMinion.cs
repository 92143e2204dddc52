/*
 * Pooled one-shot explosion that plays its animation, and particle system if present, whenever it
 * is enabled. Play enables it; Update waits for the animation to stop, and Disable then releases
 * it to EffectsPool and parks it at the pool's base position. Prewarm plays it once in front of
 * the camera through a coroutine.
 */
using System.Collections;
using UnityEngine;

public class ExplosionMinion : ObjectPoolItem, IParticleEffect, IPrewarmable {

	Transform tf;
	ParticleSystem parSystem;
	Animation legacyAnimation;

	public bool Enabled {
		get {
			return enabled;
		}
	}

	void Awake() {
		tf = transform;
		parSystem = GetComponent<ParticleSystem>();
		legacyAnimation = GetComponent<Animation>();
		Singleton<EffectsPool>.Instance.Register<ExplosionMinion>(this);
	}

	void OnEnable() {
		// The particle system is optional; the animation is required.
		if (parSystem != null) {
			parSystem.Play();
		}
		legacyAnimation.Play();
	}

	void Update() {
		if (!legacyAnimation.isPlaying) {
			if (parSystem != null && !parSystem.isPlaying) {
				Disable();
			}
			else {
				Disable();
			}
		}
	}

	void Disable() {
		enabled = false;
		// Releasing and parking are only done while the EffectsPool singleton exists, as
		// ExistsNoSearch reports.
		if (Singleton<EffectsPool>.ExistsNoSearch) {
			Singleton<EffectsPool>.Instance.Release<ExplosionMinion>(this);
			if (tf != null) {
				Initialize(Singleton<EffectsPool>.Instance.basePosition, ValueHash.Vector3Forward);
			}
		}
	}

	/// <summary>
	/// Plays once in front of the camera and moves back to base when the animation ends; the
	/// particle system is not waited for.
	/// </summary>
	IEnumerator PrewarmRoutine() {
		tf.position = Singleton<MainCamera>.Instance.FrontOfCamera;

		if (parSystem != null) {
			parSystem.Play();
		}
		legacyAnimation.Play();

		while (legacyAnimation.isPlaying) {
			yield return null;
		}
		Initialize(Singleton<EffectsPool>.Instance.basePosition, ValueHash.Vector3Forward);
	}

	#region IParticleEffect
	/// <summary>
	/// Only the position is applied; direction is ignored.
	/// </summary>
	public void Initialize(Vector3 position, Vector3 direction) {
		if (tf != null) {
			tf.position = position;
		}
	}
	public void Play() {
		enabled = true;
	}
	#endregion

	#region IPoolableEffect
	public void Prewarm() {
		StartCoroutine(PrewarmRoutine());
	}
	#endregion
}
