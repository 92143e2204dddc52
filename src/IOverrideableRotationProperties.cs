using UnityEngine;

/// <summary>
/// Replaces the rotation properties until the override is disabled.
/// </summary>
public interface IOverrideableRotationProperties {
	void EnableRotationOverride(RotationPropertiesNinja rotationProperties);
	void DisableRotationOverride();
}
