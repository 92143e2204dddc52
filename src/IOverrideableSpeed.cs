using UnityEngine;

/// <summary>
/// Replaces the base speed until the override is disabled.
/// </summary>
public interface IOverrideableSpeed {
	void EnableOverrideSpeed(float speed);
	void DisableOverrideSpeed();
}
