using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The debug switches for the level's actors: the enemies (every IActivatable guard, robot and
/// bomb) and the ninjas. Switching the enemies off remembers which were on, and switching them on
/// again brings back those, so spare enemies with no route stay off.
/// </summary>
public class LevelManager : Singleton<LevelManager> {
	private readonly List<IActivatable> disabledEnemies = new List<IActivatable>();

	void Awake() {
		CacheSingleton(this);
	}

	public void DebugEnableEnemies() {
		for (int i = 0; i < disabledEnemies.Count; i++) {
			disabledEnemies[i].Enabled = true;
		}
		disabledEnemies.Clear();
	}

	public void DebugDisableEnemies() {
		MonoBehaviour[] behaviours = FindObjectsOfType<MonoBehaviour>();
		for (int i = 0; i < behaviours.Length; i++) {
			IActivatable enemy = behaviours[i] as IActivatable;
			if (enemy != null && enemy.Enabled) {
				enemy.Enabled = false;
				disabledEnemies.Add(enemy);
			}
		}
	}

	public void DebugEnableNinja() {
		SetNinjaActive(true);
	}

	public void DebugDisableNinja() {
		SetNinjaActive(false);
	}

	private void SetNinjaActive(bool active) {
		for (int i = 0; i < Singleton<MinionManager>.Instance.minionsAll.Count; i++) {
			Singleton<MinionManager>.Instance.minionsAll[i].gameObject.SetActive(active);
		}
	}
}
