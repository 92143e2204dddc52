using UnityEngine;

public static class TransformExtensions {

	#region Setters
	/// <summary>
	/// Each setter changes one axis and keeps the other two, in world space unless Local is named.
	/// </summary>
	public static void SetY(this Transform transform, float y) {
		Vector3 position = transform.position;
		position.y = y;
		transform.position = position;
	}

	public static void SetEulerY(this Transform transform, float y) {
		Vector3 eulerAngles = transform.eulerAngles;
		eulerAngles.y = y;
		transform.eulerAngles = eulerAngles;
	}

	public static void SetLocalZ(this Transform transform, float z) {
		Vector3 localPosition = transform.localPosition;
		localPosition.z = z;
		transform.localPosition = localPosition;
	}

	public static void SetLocalScaleZ(this Transform transform, float z) {
		Vector3 localScale = transform.localScale;
		localScale.z = z;
		transform.localScale = localScale;
	}
	#endregion

	#region Target location
	/// <summary>
	/// The side of the transform's forward the target lies on. A target straight ahead or behind
	/// counts as Right.
	/// </summary>
	public static Position TargetLocationLeftRight(this Transform transform, Vector3 target) {
		return Vector3.Dot(transform.right, target - transform.position) < 0f ? Position.Left : Position.Right;
	}

	public static Position TargetLocationLeftRight(this Transform transform, Transform target) {
		return transform.TargetLocationLeftRight(target.position);
	}

	/// <summary>
	/// Whether the target lies in front of or behind the transform's right axis. A target exactly
	/// beside it counts as InFrontOf.
	/// </summary>
	public static Position TargetLocationFrontBack(this Transform transform, Vector3 target) {
		return Vector3.Dot(transform.forward, target - transform.position) < 0f ? Position.Behind : Position.InFrontOf;
	}

	public static Position TargetLocationFrontBack(this Transform transform, Target target) {
		return transform.TargetLocationFrontBack(target.position);
	}
	#endregion
}
