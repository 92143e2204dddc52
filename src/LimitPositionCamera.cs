using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the point the camera looks at inside the level. Orthographic levels mark their area with
/// BoundsCamera points; perspective levels with a main RotatableBounds, and partial ones that take
/// over inside their own area. A focus or a partial bounds may override them until UseNormalBounds.
/// </summary>
public class LimitPositionCamera : Singleton<LimitPositionCamera> {
	private Bounds orthoBounds;
	private bool hasOrthoBounds;

	private RotatableBounds mainBounds;
	private List<RotatableBounds> partialBounds = new List<RotatableBounds>();

	private Bounds overrideBounds;
	private bool isOverridingBounds;
	private RotatableBounds overrideRotatableBounds;

	void Awake() {
		CacheSingleton(this);
	}

	#region Registration

	/// <summary>
	/// The ortho area grows to hold every point, flattened to the ground.
	/// </summary>
	public void AddOrthoLimitPoint(Vector3 point) {
		point.y = 0;
		if(!hasOrthoBounds) {
			orthoBounds = new Bounds(point, Vector3.zero);
			hasOrthoBounds = true;
		}
		else {
			orthoBounds.Encapsulate(point);
		}
	}

	public void SetMainBounds(RotatableBounds bounds) {
		mainBounds = bounds;
	}

	public void AddPartialBounds(RotatableBounds bounds) {
		partialBounds.Add(bounds);
	}

	#endregion

	#region Overrides

	/// <summary>
	/// An axis-aligned area (a focus's or a PartialBounds') replaces whatever limits were in use.
	/// </summary>
	public void OverrideBounds(Bounds bounds) {
		overrideBounds = bounds;
		isOverridingBounds = true;
		overrideRotatableBounds = null;
	}

	public void OverrideBounds(PartialRotatableBounds bounds) {
		isOverridingBounds = false;
		overrideRotatableBounds = bounds;
	}

	public void UseNormalBounds() {
		isOverridingBounds = false;
		overrideRotatableBounds = null;
	}

	public bool IsUsingOverrideBounds(PartialRotatableBounds bounds) {
		return overrideRotatableBounds == bounds;
	}

	/// <summary>
	/// Picks the bounds for a position the camera is about to jump to (a spawn, a murder): the first
	/// partial bounds whose area holds it, otherwise the normal ones.
	/// </summary>
	public void AnalyzeAndSetForPartialBounds(Vector3 position) {
		for(int i = 0; i < partialBounds.Count; i++) {
			if(partialBounds[i].ContainsOnWorldBounds(position)) {
				isOverridingBounds = false;
				overrideRotatableBounds = partialBounds[i];
				return;
			}
		}

		UseNormalBounds();
	}

	#endregion

	/// <summary>
	/// The nearest point to the destination that the camera may look at. Rotatable bounds keep the
	/// whole view inside, so they are told the view's size on the ground first; the ortho points and
	/// the overriding areas hold the looked-at point itself. Without any bounds the destination is
	/// returned as it is.
	/// </summary>
	public Vector3 GetLimitedDestination(Vector3 destination) {
		if(isOverridingBounds) {
			return Clamp(overrideBounds, destination);
		}

		RotatableBounds rotatableBounds = overrideRotatableBounds != null ? overrideRotatableBounds : mainBounds;
		if(rotatableBounds != null) {
			SetCameraValues(rotatableBounds);
			return rotatableBounds.ClosestPointOnBounds(destination);
		}

		if(hasOrthoBounds) {
			return Clamp(orthoBounds, destination);
		}

		return destination;
	}

	/// <summary>
	/// Only x and z are clamped; the height is the caller's.
	/// </summary>
	private Vector3 Clamp(Bounds bounds, Vector3 point) {
		point.x = Mathf.Clamp(point.x, bounds.min.x, bounds.max.x);
		point.z = Mathf.Clamp(point.z, bounds.min.z, bounds.max.z);
		return point;
	}

	/// <summary>
	/// The view the follow camera has at rest: from Distance back and Height up, the line of sight is
	/// L = sqrt(Distance^2 + Height^2); the view is 2 * size (orthographic) or 2 * L * tan(fov / 2)
	/// (perspective) high, as wide as the aspect says, and stretched along the ground by L / Height,
	/// as the camera looks down at a slant.
	/// </summary>
	private void SetCameraValues(RotatableBounds bounds) {
		Camera cam = Singleton<MainCamera>.Instance.Cam;
		float distance = Singleton<SmoothFollow>.Instance.Distance;
		float height = Singleton<SmoothFollow>.Instance.Height;
		float lineOfSight = Mathf.Sqrt(distance * distance + height * height);

		float viewHeight;
		if(cam.orthographic) {
			viewHeight = 2f * cam.orthographicSize;
		}
		else {
			viewHeight = 2f * lineOfSight * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
		}
		bounds.SetCameraValues(viewHeight * cam.aspect, viewHeight * lineOfSight / height);
	}
}
