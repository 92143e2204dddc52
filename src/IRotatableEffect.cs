using UnityEngine;

/// <summary>
/// An effect placed at a position and turned either by a rotation or by a forward direction.
/// </summary>
public interface IRotatableEffect {
	void SetPosition(Vector3 position);
	void SetRotation(Quaternion rotation);
	void SetDirection(Vector3 forward);
}
