using UnityEngine;

/// <summary>
/// The camera's turn around the vertical axis, in degrees.
/// </summary>
public interface ICameraAngle {
	float Angle { get; }
}
