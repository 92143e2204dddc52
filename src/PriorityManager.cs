using UnityEngine;

/// <summary>
/// The nav mesh avoidance priority of each kind of enemy, by the waypoint type its manager reads
/// routes from. A lower number is more important: others give way to it.
/// </summary>
public class PriorityManager : Singleton<PriorityManager> {
	[Range(0, 99)]
	public int guardPriority = 50;
	[Range(0, 99)]
	public int robotPriority = 50;
	[Range(0, 99)]
	public int bigRobotPriority = 50;
	[Range(0, 99)]
	public int weakBombPriority = 50;
	[Range(0, 99)]
	public int strongBombPriority = 50;

	void Awake() {
		CacheSingleton(this);
	}

	/// <summary>
	/// Like LevelSettings.GetAvoidanceType, an unknown waypoint type is an error and gets the
	/// nav mesh's default priority.
	/// </summary>
	public int GetPriority<T>() where T : WaypointEnemy {
		if (typeof(T) == typeof(WaypointGuard)) {
			return guardPriority;
		} else if (typeof(T) == typeof(WaypointRobot)) {
			return robotPriority;
		} else if (typeof(T) == typeof(WaypointBigRobot)) {
			return bigRobotPriority;
		} else if (typeof(T) == typeof(WaypointWeakBomb)) {
			return weakBombPriority;
		} else if (typeof(T) == typeof(WaypointStrongBomb)) {
			return strongBombPriority;
		} else {
			Debug.LogError("No avoidance priority for " + typeof(T));
			return 50;
		}
	}
}
