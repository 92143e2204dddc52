using UnityEngine;
using Pathfinding;

/// <summary>
/// Refreshes the navigation grid where the level's geometry changed, such as a door that opened or
/// closed or a monument that rose: the scene's pathfinder scans the cells of that area again.
/// </summary>
public class NavigationManager : Singleton<NavigationManager> {
	void Awake() {
		CacheSingleton(this);
	}

	public void UpdateNavigationGrid(GraphUpdateObject graphUpdateObject) {
		AstarPath.active.UpdateGraphs(graphUpdateObject);
	}

	public void UpdateNavigationGrid(Bounds bounds) {
		AstarPath.active.UpdateGraphs(bounds);
	}
}
