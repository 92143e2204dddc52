using UnityEngine;

/// <summary>
/// The angle still left to turn, normalized; about 0 means the turn is done.
/// </summary>
public interface INormalizedRotationAngle {
	float NormalizedRotationAngle { get; }
}
