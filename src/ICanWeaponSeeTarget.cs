using UnityEngine;

/// <summary>
/// Whether the weapon has a clear line to the target position.
/// </summary>
public interface ICanWeaponSeeTarget {
	bool CanWeaponSeeTarget(Vector3 target);
}
