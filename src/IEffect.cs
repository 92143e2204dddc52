using UnityEngine;

/// <summary>
/// A pooled effect placed at a world position.
/// </summary>
public interface IEffect {
	void SetPosition(Vector3 position);
}
