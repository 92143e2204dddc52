using UnityEngine;

/// <summary>
/// A manager of enemies that walk routes of type TRoute: the level sets its enemies going once play
/// begins, and sends them back to their spawnpoints when the ninjas respawn. Covariant, so a
/// manager of guard routes is also one of base routes.
/// </summary>
public interface IEnemyManager<out TRoute> {
	void InitializeAndFindEnemies();
	void InstantiateEnemiesIfNeeded();
	void ShowRelevantEnemies();
	void EnableRelevantEnemies();
	void DisableAllEnemies();
	bool AreEnemiesReadyToReset();
	void HideAllEnemies();
	bool AreEnemiesHidden();
	void MoveToSpawnPoint();
}
