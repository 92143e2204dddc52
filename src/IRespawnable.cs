using UnityEngine;

/// <summary>
/// Puts an enemy back at its spawnpoint.
/// </summary>
public interface IRespawnable {
	void MoveToSpawnPoint();
}
