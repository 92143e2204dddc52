using UnityEngine;

/// <summary>
/// An effect placed at a position and turned by a look direction.
/// </summary>
public interface IDirectionEffect {
	void SetPosition(Vector3 position);
	void SetLookDirection(Vector3 lookDirection);
}
