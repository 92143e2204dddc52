/*
 * An agent counts as arrived once no path is pending, it is within stopping distance, and it has
 * no path or has stopped moving.
 */
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshAgentExtensions {
	public static bool IsPositionAchieved(this NavMeshAgent agent) {
		if (!agent.pathPending &&
			agent.remainingDistance <= agent.stoppingDistance &&
			(!agent.hasPath || agent.velocity.sqrMagnitude == 0f)) {
			return true;
		}
		return false;
	}

	public static bool IsHealthy(this NavMeshAgent agent) {
		return agent != null && agent.isActiveAndEnabled;
	}
}
