using UnityEngine;

/// <summary>
/// Turns an enemy to face the way its spawnpoint faces, in place of copying the rotation.
/// </summary>
public interface IRotateToMatchSpawn {
	void RotateToMatchSpawnPoint();
}
