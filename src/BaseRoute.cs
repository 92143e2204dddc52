using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One enemy's route: its waypoints in order with a delay each. Waypoint 0 is the spawnpoint, where
/// the enemy starts and which a looping bomb passes again before starting over at 1.
/// </summary>
[System.Serializable]
public class BaseRoute {
	[SerializeField]
	private int id;
	[SerializeField]
	private List<Transform> waypoints = new List<Transform>();
	[SerializeField]
	private List<float> delays = new List<float>();

	/// <summary>
	/// The enemyID of the waypoints this route was built from.
	/// </summary>
	public int ID {
		get { return id; }
	}

	/// <summary>
	/// Index of the last waypoint; -1 for a route without waypoints.
	/// </summary>
	public int MaxWaypointID {
		get { return waypoints.Count - 1; }
	}

	/// <summary>
	/// The lists are kept, not copied, so waypoints and delays stay matched by index.
	/// </summary>
	public void SetParameters(int id, List<Transform> waypoints, List<float> delays) {
		this.id = id;
		this.waypoints = waypoints;
		this.delays = delays;
	}

	/// <summary>
	/// Waypoint 0, or null when the route has no waypoints.
	/// </summary>
	public Transform GetSpawnpoint() {
		if (waypoints.Count == 0)
			return null;
		return waypoints[0];
	}

	public List<Transform> GetAllWaypoints() {
		return waypoints;
	}

	/// <summary>
	/// Indexes the list directly, so an id above MaxWaypointID throws.
	/// </summary>
	public Transform GetWaypoint(int id) {
		return waypoints[id];
	}

	public List<float> GetAllDelays() {
		return delays;
	}
}
