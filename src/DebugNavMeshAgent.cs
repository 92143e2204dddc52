/*
 * Copies the state of the NavMeshAgent on the same object into public fields every frame so it can
 * be watched in the Inspector. While the object is selected it also marks the steering target and
 * each path corner.
 */
using UnityEngine;
using UnityEngine.AI;

public class DebugNavMeshAgent : BaseBehaviour {

	NavMeshAgent navMeshAgent;
	private void Awake() {
		
		// Expects a NavMeshAgent on the same GameObject; Update reads it every frame.
		navMeshAgent = GetComponent<NavMeshAgent>();

	}

	/// <summary>
	/// Each field mirrors the agent property of the same name and is overwritten every frame, so
	/// editing it in the Inspector does not change the agent.
	/// </summary>
	[ShowOnly] public float acceleration;
	[ShowOnly] public float angularSpeed;
	[ShowOnly] public bool autoBraking;
	[ShowOnly] public bool autoRepath;
	[ShowOnly] public bool autoTraverseOffMeshLink;
	[ShowOnly] public int avoidancePriority;
	[ShowOnly] public float baseOffset;
	/// <summary>
	/// Not marked ShowOnly, but like the others it is only written from the agent in Update.
	/// </summary>
	public OffMeshLinkData currentOffMeshLinkData;
	[ShowOnly] public Vector3 desiredVelocity;
	[ShowOnly] public Vector3 destination;
	[ShowOnly] public bool hasPath;
	[ShowOnly] public float height;
	[ShowOnly] public bool isOnOffMeshLink;
	[ShowOnly] public bool isPathStale;
	public OffMeshLinkData nextOffMeshLinkData;
	[ShowOnly] public Vector3 nextPosition;
	[ShowOnly] public ObstacleAvoidanceType obstacleAvoidanceType;
	public NavMeshPath path;
	[ShowOnly] public bool pathPending;
	[ShowOnly] public NavMeshPathStatus pathStatus;
	[ShowOnly] public float radius;
	[ShowOnly] public float remainingDistance;
	[ShowOnly] public float speed;
	[ShowOnly] public Vector3 steeringTarget;
	[ShowOnly] public float stoppingDistance;
	[ShowOnly] public bool updatePosition;
	[ShowOnly] public bool updateRotation;
	[ShowOnly] public Vector3 velocity;
	[ShowOnly] public int walkableMask;

	private void Update() {
		
		acceleration = navMeshAgent.acceleration;
		angularSpeed = navMeshAgent.angularSpeed;
		autoBraking = navMeshAgent.autoBraking;
		autoRepath = navMeshAgent.autoRepath;
		autoTraverseOffMeshLink = navMeshAgent.autoTraverseOffMeshLink;
		avoidancePriority = navMeshAgent.avoidancePriority;
		baseOffset = navMeshAgent.baseOffset;
		currentOffMeshLinkData = navMeshAgent.currentOffMeshLinkData;
		desiredVelocity = navMeshAgent.desiredVelocity;
		destination = navMeshAgent.destination;
		hasPath = navMeshAgent.hasPath;
		height = navMeshAgent.height;
		isOnOffMeshLink = navMeshAgent.isOnOffMeshLink;
		isPathStale = navMeshAgent.isPathStale;
		nextOffMeshLinkData = navMeshAgent.nextOffMeshLinkData;
		nextPosition = navMeshAgent.nextPosition;
		obstacleAvoidanceType = navMeshAgent.obstacleAvoidanceType;
		path = navMeshAgent.path;
		pathPending = navMeshAgent.pathPending;
		pathStatus = navMeshAgent.pathStatus;
		radius = navMeshAgent.radius;
		remainingDistance = navMeshAgent.remainingDistance;
		speed = navMeshAgent.speed;
		steeringTarget = navMeshAgent.steeringTarget;
		stoppingDistance = navMeshAgent.stoppingDistance;
		updatePosition = navMeshAgent.updatePosition;
		updateRotation = navMeshAgent.updateRotation;
		velocity = navMeshAgent.velocity;
		// walkableMask takes the agent's areaMask, one bit per navmesh area.
		walkableMask = navMeshAgent.areaMask;
	}

	/// <summary>
	/// Disabling the component hides the gizmos even while it is selected, and nothing is drawn
	/// before Update has read the agent's path.
	/// </summary>
	private void OnDrawGizmosSelected() {
		if (!enabled || path == null) {
			return;
		}

		Gizmos.color = Color.blue;
		// A blue unit cube marks the steering target, the point the agent is currently heading
		// for.
		Gizmos.DrawCube(steeringTarget, Vector3.one);

		Gizmos.color = Color.red;
		// Each path corner gets a red 10-unit vertical line so it stands out above the geometry.
		for (int i = 0; i < path.corners.Length; i++) {
			Gizmos.DrawLine(path.corners[i], path.corners[i] + Vector3.up * 10f);
		}
	}
}
