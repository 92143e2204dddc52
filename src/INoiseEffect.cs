using UnityEngine;

/// <summary>
/// A noise effect placed at a position with a size, and owned by the object that made it.
/// </summary>
public interface INoiseEffect {
	void SetPosition(Vector3 position);
	void SetSize(float size);
	void SetOwner(Transform owner);
}
