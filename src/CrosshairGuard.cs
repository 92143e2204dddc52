/*
 * Pooled crosshair that callers place, rotate and pose through sampled animation; its renderer is
 * visible only while the component is enabled.
 */
using UnityEngine;

public class CrosshairGuard : ObjectPoolItem, IRotatableEffect, IAnimatorSlave {
	public Animation legacyAnimation;
	Transform tf; //transform to save time

	public Renderer crosshairRenderer;

	[Range(0f, 1f)]public float normalizedTime;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<CrosshairGuard>(this);
		tf = transform;
		// Hidden in Awake so a pooled instance stays invisible until it is enabled.
		crosshairRenderer.enabled = false;
	}

	void OnEnable() {
		crosshairRenderer.enabled = true;		
	}

	void OnDisable() {
		crosshairRenderer.enabled = false;
	}

	#region IRotatableDisplayEffect
	public void SetPosition(Vector3 position) {
		tf.position = position;
	}

	public void SetRotation(Quaternion rotation) {
		tf.rotation = rotation;
	}

	public void SetDirection(Vector3 forward) {
		tf.rotation = Quaternion.LookRotation(forward);
	}
	#endregion

	#region IAnimatorSlave
	public void SetAnimatorNormalizedTime(float normalizedTime) {
		// Poses the clip by sampling instead of playing it; normalizedTime 0.5 on a 2 s clip
		// samples the pose at 1 s.
		legacyAnimation.clip.SampleAnimation(legacyAnimation.gameObject, normalizedTime * legacyAnimation.clip.length);
	}
	#endregion
}
