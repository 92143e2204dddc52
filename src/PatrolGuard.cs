using UnityEngine;

/// <summary>
/// Walks a guard round its route: from the spawnpoint (waypoint 0) to each waypoint in order and
/// back to 0, waiting at each one for its delay. Disabling leaves the route where it is, so
/// enabling again walks back to the waypoint the guard was heading for.
/// </summary>
public class PatrolGuard : MonoBehaviour, IPatrol, IRoute<GuardRoute>, IRespawnable, IResetable {
	public int currentWaypointId;
	public Transform currentWaypoint;

	public MovementSettingsGuard movementSettings;

	[Header("Debug")]
	[ShowOnly] public bool isWaiting;
	[ShowOnly] public float waitTimeLeft;

	private Transform tf;
	private GuardRoute route;
	private NavMeshAgentGuard navMeshAgentGuard;
	private LookAtWaypointsGuard lookAtWaypointsGuard;
	private LineUp lineUp;

	#region Interface implementations

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

	public GuardRoute Route {
		get { return route; }
		set { route = value; }
	}

	BaseRoute IRoute<BaseRoute>.Route {
		get { return route; }
		set { route = (GuardRoute)value; }
	}
	#endregion

	void Awake() {
		tf = transform;
		navMeshAgentGuard = GetComponent<NavMeshAgentGuard>();
		lookAtWaypointsGuard = GetComponent<LookAtWaypointsGuard>();
		lineUp = GetComponent<LineUp>();
	}

	void OnEnable() {
		navMeshAgentGuard.OnReachedDestination += OnReachedDestination;

		// A fresh route starts where the guard was spawned, so its first stop is waypoint 0's wait.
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

		// Guard time, so slowing the guards' time lengthens their waits too.
		waitTimeLeft -= GuardTime.deltaTime;
		if (waitTimeLeft <= 0f) {
			isWaiting = false;
			MoveNext();
			MoveToCurrentWaypoint();
		}
	}

	void OnDisable() {
		isWaiting = false;

		// While the guard is being deactivated ControlGuard clears all agent events anyway.
		if (gameObject.activeInHierarchy && navMeshAgentGuard != null)
			navMeshAgentGuard.OnReachedDestination -= OnReachedDestination;
	}

	void OnReachedDestination() {
		Wait();
	}

	/// <summary>
	/// Stands at the current waypoint for its delay. Unless the route moves the head while
	/// stationary, head and shoulders line up with the body meanwhile.
	/// </summary>
	void Wait() {
		waitTimeLeft = route.GetAllDelays()[currentWaypointId];
		isWaiting = true;

		if (!route.moveHeadDuringStationary) {
			lookAtWaypointsGuard.enabled = false;
			lineUp.enabled = true;
		}
	}

	void MoveToCurrentWaypoint() {
		lookAtWaypointsGuard.enabled = true;
		navMeshAgentGuard.SetDestination(currentWaypoint.position, movementSettings, true, true, true);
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
