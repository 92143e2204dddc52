using System;
using UnityEngine;

/// <summary>
/// Something to aim or move at: a transform, followed wherever it goes, or a fixed point. As a
/// bool it is true once initialized, so `!target` asks whether anything is set.
/// </summary>
[Serializable]
public class Target {

	public Transform transform;

	[SerializeField]
	private Vector3 point;

	[SerializeField]
	private bool hasPoint;

	public Target() {
	}

	public Target(Vector3 position) {
		SetTarget(position);
	}

	public Target(Transform transform) {
		SetTarget(transform);
	}

	/// <summary>
	/// The transform's current position while it exists, otherwise the stored point; zero when
	/// nothing is set.
	/// </summary>
	public Vector3 position {
		get {
			if (transform != null)
				return transform.position;
			return point;
		}
	}

	/// <summary>
	/// Each setter replaces the other kind, so a point set after a transform stops following it.
	/// </summary>
	public void SetTarget(Transform transform) {
		this.transform = transform;
		point = Vector3.zero;
		hasPoint = false;
	}

	public void SetTarget(Vector3 position) {
		transform = null;
		point = position;
		hasPoint = true;
	}

	public void Reset() {
		transform = null;
		point = Vector3.zero;
		hasPoint = false;
	}

	/// <summary>
	/// A destroyed transform no longer counts.
	/// </summary>
	public bool IsInitialized() {
		return transform != null || hasPoint;
	}

	public static implicit operator bool(Target target) {
		return target != null && target.IsInitialized();
	}
}
