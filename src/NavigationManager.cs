using UnityEngine;
using Pathfinding;

/// <summary>
/// Refreshes the navigation grid where the level's geometry changed, such as a door that opened or
/// closed or a monument that rose. Paths here are straight lines with no baked grid to rescan, so
/// an update is kept as the area that changed.
/// </summary>
public class NavigationManager : Singleton<NavigationManager> {
	[ShowOnly] public Bounds lastUpdatedBounds;
	[ShowOnly] public int updateCount;

	void Awake() {
		CacheSingleton(this);
	}

	public void UpdateNavigationGrid(GraphUpdateObject graphUpdateObject) {
		UpdateNavigationGrid(graphUpdateObject.bounds);
	}

	public void UpdateNavigationGrid(Bounds bounds) {
		lastUpdatedBounds = bounds;
		updateCount++;
	}
}
