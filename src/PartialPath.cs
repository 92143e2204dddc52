using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// One nav mesh path cut into its corners, walked one corner at a time. Corner 0 is where the agent
/// stood when the path was made; the last corner is the destination. Without a path it counts as
/// complete, so the owner makes a new one.
/// </summary>
[System.Serializable]
public class PartialPath {
	/// <summary>
	/// How close, on the XZ plane, the agent must come to a corner for it to count as passed.
	/// </summary>
	public float cornerReachDistance = 0.5f;

	private NavMeshAgent navMeshAgent;
	private NavMeshPath path;
	private Vector3[] corners = new Vector3[0];
	private int cornerIndex;

	/// <summary>
	/// A NavMeshPath may not be created while Unity deserializes this field, so the owner calls
	/// this from Awake.
	/// </summary>
	public void Constructor() {
		path = new NavMeshPath();
		corners = new Vector3[0];
		cornerIndex = 0;
	}

	/// <summary>
	/// Replaces the path with one from the agent's position to destination and starts at its first
	/// corner after the start. A failed calculation leaves no corners, which counts as complete.
	/// </summary>
	public void MakePath(ref NavMeshAgent navMeshAgent, Vector3 destination) {
		this.navMeshAgent = navMeshAgent;
		navMeshAgent.CalculatePath(destination, path);
		corners = path.corners;
		cornerIndex = corners.Length > 1 ? 1 : 0;
	}

	/// <summary>
	/// Skips the corners the agent has already reached and returns the next one, or the destination
	/// once only that is left. Needs a path from MakePath; with none it throws.
	/// </summary>
	public Vector3 GetNextPartialWaypoint() {
		while (cornerIndex < corners.Length - 1 && IsReached(corners[cornerIndex])) {
			cornerIndex++;
		}
		return corners[cornerIndex];
	}

	/// <summary>
	/// True once the agent has reached the destination, or when there is no path.
	/// </summary>
	public bool IsComplete() {
		if (corners.Length == 0)
			return true;
		return IsReached(corners[corners.Length - 1]);
	}

	/// <summary>
	/// Drops the path; the agent it was made for is kept.
	/// </summary>
	public void Reset() {
		path.ClearCorners();
		corners = new Vector3[0];
		cornerIndex = 0;
	}

	private bool IsReached(Vector3 corner) {
		Vector3 offset = corner - navMeshAgent.transform.position;
		offset.y = 0f;
		return offset.magnitude <= cornerReachDistance;
	}
}
