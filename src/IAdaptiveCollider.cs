using UnityEngine;

/// <summary>
/// A collider that is sized to the bounds it is given and switched on separately.
/// </summary>
public interface IAdaptiveCollider {
	void SetBounds(Bounds bounds);
	bool Enabled { set; }
}
