using UnityEngine;

/// <summary>
/// How a camera move is timed: smoothing time, speed limit and optional interpolation.
/// </summary>
public interface ICameraTiming {
	float SmoothTime { get; }
	float MaxSpeed { get; }
	bool UseInterpolation { get; }
	InterpolationType InterpolType { get; }
}
