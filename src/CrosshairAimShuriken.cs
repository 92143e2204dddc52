/*
 * Pooled crosshair sprite that AimShuriken places at the end of its aim line and switches between
 * an idle and a locked animation. It registers with EffectsPool in Awake; enabling and disabling
 * show and hide the sprite, and disabling also returns it to idle.
 */
using UnityEngine;

public class CrosshairAimShuriken : ObjectPoolItem, IDoubleStateEffect{
	SpriteRenderer spriteRenderer;
	Transform tf;

	[Header("Animations")]
	public AnimationClip idleCrosshair;
	public AnimationClip lockedCrosshair;
	public float animationSpeed = 1f;

	Animation legacyAnimation;

	void Awake() {
		tf = transform;
		spriteRenderer = GetComponent<SpriteRenderer>();
		legacyAnimation = GetComponent<Animation>();
		Singleton<EffectsPool>.Instance.Register<CrosshairAimShuriken>(this);
	}

	void Start() {
		legacyAnimation[idleCrosshair.name].speed = animationSpeed;
		legacyAnimation[lockedCrosshair.name].speed = animationSpeed;
	}

	void OnEnable() {
		spriteRenderer.enabled = true;
	}

	void OnDisable() {
		spriteRenderer.enabled = false;
		SetIdleState();
	}

	public void SetPosition(Vector3 position) {
		tf.position = position;
	}

	public void SetIdleState() {
		// Only restarts when the clip actually changes, so calling this every frame keeps the
		// animation running.
		if (legacyAnimation.clip != idleCrosshair) {
			legacyAnimation.clip = idleCrosshair;
			legacyAnimation.Play();
		}
	}

	public void SetActiveState() {
		if (legacyAnimation.clip != lockedCrosshair) {
			legacyAnimation.clip = lockedCrosshair;
			legacyAnimation.Play();
		}

		// Unlike the idle state, the locked state restarts playback if the clip has finished.
		if (!legacyAnimation.isPlaying) {
			legacyAnimation.Play();
		}
	}
}
