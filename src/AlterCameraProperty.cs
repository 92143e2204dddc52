using UnityEngine;

/// <summary>
/// The follow camera's placement that a trigger switches to: distance from the target, height as
/// an absolute world Y, and angle around the vertical axis in degrees.
/// </summary>
[System.Serializable]
public class AlterCameraProperty {
	public float distance;
	public float height;
	public float angle;
}
