using UnityEngine;

/// <summary>
/// Walks a robot round its route: from the spawnpoint (waypoint 0) to each waypoint in order and
/// back to 0, waiting at each one for its delay. Disabling leaves the route where it is, so
/// enabling again walks on to the waypoint the robot was heading for.
/// </summary>
public class PatrolRobot : MonoBehaviour, IPatrol, IRespawnable, IResetable {
	public int currentWaypointId;
	public Transform currentWaypoint;

	public MovementSettingsEnemy movementSettings;

	[Header("Debug")]
	[ShowOnly] public bool isWaiting;
	[ShowOnly] public float waitTimeLeft;

	private Transform tf;
	private BaseRoute route;
	private NavMeshAgentRobot navMeshAgentRobot;

	#region Interface implementations

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

	public BaseRoute Route {
		get { return route; }
		set { route = value; }
	}
	#endregion

	void Awake() {
		tf = transform;
		navMeshAgentRobot = GetComponent<NavMeshAgentRobot>();
	}

	void OnEnable() {
		navMeshAgentRobot.OnReachedDestination += OnReachedDestination;

		// A fresh route starts where the robot was spawned, so its first stop is waypoint 0's wait.
		if (currentWaypoint == null) {
			currentWaypointId = 0;
			currentWaypoint = route.GetWaypoint(currentWaypointId);
			Wait();
		}
		else {
			MoveToCurrentWaypoint();
		}
	}

	void Update() {
		if (!isWaiting)
			return;

		waitTimeLeft -= Time.deltaTime;
		if (waitTimeLeft <= 0f) {
			isWaiting = false;
			MoveNext();
			MoveToCurrentWaypoint();
		}
	}

	/// <summary>
	/// A patrol switched off (a cocoon, a notice) halts the robot where it stands.
	/// </summary>
	void OnDisable() {
		isWaiting = false;

		if (navMeshAgentRobot != null) {
			navMeshAgentRobot.OnReachedDestination -= OnReachedDestination;
			navMeshAgentRobot.Stop();
		}
	}

	void OnReachedDestination() {
		Wait();
	}

	void Wait() {
		waitTimeLeft = route.GetAllDelays()[currentWaypointId];
		isWaiting = true;
	}

	void MoveToCurrentWaypoint() {
		navMeshAgentRobot.SetDestination(currentWaypoint.position, movementSettings);
	}

	/// <summary>
	/// After the last waypoint the route goes back to the spawnpoint at 0.
	/// </summary>
	void MoveNext() {
		currentWaypointId++;
		if (currentWaypointId > route.MaxWaypointID)
			currentWaypointId = 0;

		currentWaypoint = route.GetWaypoint(currentWaypointId);
	}

	#region IRespawnable
	public void MoveToSpawnPoint() {
		Transform spawnpoint = route.GetSpawnpoint();
		tf.position = spawnpoint.position;
		tf.rotation = spawnpoint.rotation;
		Reset();
	}
	#endregion

	#region IResetable
	public void Reset() {
		currentWaypointId = 0;
		currentWaypoint = null;
		isWaiting = false;
	}
	#endregion
}
