/*
 * Pooled laser beam drawn as a two-point line between two Target endpoints, with an optional kill
 * collider stretched along it. Initialize supplies the endpoints; each Update then redraws the
 * line and, on the frame it first shows, enables baseCollider only if CanKill is set. Disabling
 * hides the line and collider and releases it to EffectsPool. It gets disabled after
 * DisableAfterSeconds, on a level restart, or through Enabled.
 */
using System.Collections;
using UnityEngine;

public class LaserCoreGuardEffect : ObjectPoolItem, IRangedEffect, IKillingEffect, IEnablable, IDisableAfterSeconds, IPrewarmable {
	LineRenderer lineRenderer;
	public Collider baseCollider;
	public Transform colliderTransform;

	Target start;
	Target end;

	bool canKill;

	public bool Enabled {
		get {
			return enabled;
		}
		set {
			enabled = value;
		}
	}
	/// <summary>
	/// Meant for practice puppets
	/// </summary>
	public bool CanKill {
		get {
			return canKill;
		}
		set {
			canKill = value;
		}
	}


	void Awake() {
		lineRenderer = GetComponent<LineRenderer>();
		lineRenderer.useWorldSpace = true;
		Singleton<EffectsPool>.Instance.Register<LaserCoreGuardEffect>(this);

		// Subscribes in Awake and unsubscribes in OnDestroy, as the event is static and outlives
		// the scene.
		GameplayManager.OnRestartingLevel += OnRestartLevel;

		//Prevent material flickering when the referring mesh has not been rendered yet
		lineRenderer.enabled = true;
		lineRenderer.enabled = false;

	}

	void Update() {

		// Nothing is drawn until both endpoints are initialized.
		if (lineRenderer && start.IsInitialized() && end.IsInitialized()) {
			lineRenderer.SetPosition(0, start.position);
			lineRenderer.SetPosition(1, end.position);
			CalculateCollider();

			// The collider is set only on the frame the line first appears, so changing CanKill
			// later has no effect until the line is shown again.
			if (!lineRenderer.enabled) {
				baseCollider.enabled = canKill;
				lineRenderer.enabled = true;
			}
		}
	}

	void OnDisable() {
		if (lineRenderer != null) {
			lineRenderer.enabled = false;
		}
		if (baseCollider != null) {
			baseCollider.enabled = false;
		}

		// Release is skipped if no EffectsPool exists.
		if (!Singleton<EffectsPool>.Exists) return;

		Singleton<EffectsPool>.Instance.Release<LaserCoreGuardEffect>(this);
	}

	void OnDestroy() {
		GameplayManager.OnRestartingLevel -= OnRestartLevel;
	}

	void OnRestartLevel() {
		//On rare cases this is called on restart
		if (this) {
			Enabled = false;
		}
	}

	/// <summary>
	/// Waits in real time, so time scale does not change the delay.
	/// </summary>
	IEnumerator Disable(float seconds) {
		yield return Yielders.GetRealTime(seconds);

		Enabled = false;
	}

	/// <summary>
	/// Shows the line for a single frame, then hides it again.
	/// </summary>
	IEnumerator EnableForOneFrame() {
		lineRenderer.enabled = true;
		yield return Yielders.EndOfFrame;
		lineRenderer.enabled = false;
	}

	void CalculateCollider() {
		if (!canKill) return;

		Vector3 center = Vector3.Lerp(start.position, end.position, 0.5f); //center between start and target
		colliderTransform.position = center;
		// LookAt points local Z along the beam and the Z scale is its length, so a collider one
		// unit deep along Z spans start to end; endpoints 6 apart give a scale of 6.
		colliderTransform.LookAt(start.position);
		colliderTransform.SetLocalScaleZ((start.position - end.position).magnitude);
	}

	#region ILaserEffect
	public void Initialize(Target startPosition, Target endPosition) {
		start = startPosition;
		end = endPosition;
	}
	#endregion

	#region IDisableableAfterSeconds
	public void DisableAfterSeconds(float seconds) {
		StartCoroutine(Disable(seconds));
	}
	#endregion

	#region IPoolableEffect
	public void Prewarm() {
		// Both points are set in front of the camera so the one-frame render happens there.
		lineRenderer.numPositions = 2;
		lineRenderer.SetPosition(0, Singleton<MainCamera>.Instance.FrontOfCamera);
		lineRenderer.SetPosition(1, Singleton<MainCamera>.Instance.FrontOfCamera);
		StartCoroutine(EnableForOneFrame());
	}
	#endregion
}
