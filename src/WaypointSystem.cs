/*
 * Runs a patrol route from parallel waypoint and delay lists, filled by AddInfo from a BaseRoute
 * or one pair at a time. index cycles through them and wraps to the start. ordinaryPath serves the
 * patrol and interruptPath serves detours. Interrupt sets a flag; while it is set, GetNextWaypoint
 * does not advance and partial waypoints come from interruptPath. ResumeOrdinaryRoute, or
 * UseInterruptPath once the detour completes, clears the flag and rebuilds the ordinary path to
 * the same waypoint. Initialize reads waypoints[0], so it must run after the lists are filled.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointSystem : MonoBehaviour, IResetable
{
	UnityEngine.AI.NavMeshAgent navMeshAgent;
	BaseRoute infoGuard;
	[SerializeField]
	Transform destination;
	[SerializeField]
	List<Transform> waypoints = new List<Transform> ();

	[SerializeField]
	List<float> waypointDelay = new List<float> ();



	public PartialPath ordinaryPath;
	public PartialPath interruptPath;

	void Awake ()
	{
		ordinaryPath.Constructor ();
		interruptPath.Constructor ();
		navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
	}

	[SerializeField]
	[ShowOnly]
	int index;

	/// <summary>
	/// Wraps the index; with three waypoints, index 2 steps to 3 and is reset to 0.
	/// </summary>
	void MoveNext ()
	{
		index++;
		if (index >= waypoints.Count)
			index = 0;

		destination = waypoints [index];
		currentDestination = destination.position;
	}

	/// <summary>
	/// Only an index equal to or past Count is mapped to 0, so the delay of the first waypoint is
	/// returned in that case.
	/// </summary>
	float GetCurrentWaypointDelay ()
	{
		int tempIndex = index;

		if (tempIndex >= waypoints.Count)
			tempIndex = 0;
		
		return waypointDelay [tempIndex];
	}

	bool interrupted; 
	Vector3 currentDestination;

	Vector3 UseNormalPathLegacy ()
	{
		if (ordinaryPath.IsComplete ()) {
			MoveNext ();
			ordinaryPath.MakePath (ref navMeshAgent, destination.position);
		}

		Debug.LogWarning ("Code commented away");

		return destination.position;
	}

	/// <summary>
	/// Advances to the next waypoint only when the ordinary path reports complete; otherwise it
	/// keeps the current destination.
	/// </summary>
	Vector3 UseNormalPath ()
	{
		if (ordinaryPath.IsComplete ()) {
			MoveNext ();
			ordinaryPath.MakePath (ref navMeshAgent, destination.position);
		}

		Debug.LogWarning ("Code commented away");

		return destination.position;
	}

	/// <summary>
	/// After a completed detour, the ordinary path is rebuilt toward the same waypoint without
	/// advancing index, and its first partial waypoint is returned.
	/// </summary>
	Vector3 UseInterruptPath ()
	{
		if (interruptPath.IsComplete ()) {
			interrupted = false;
			currentDestination = destination.position;
			ordinaryPath.MakePath (ref navMeshAgent, destination.position);
			return ordinaryPath.GetNextPartialWaypoint ();
		} else {
			return interruptPath.GetNextPartialWaypoint ();
		}
	}

	public Transform GetSpawnpoint ()
	{
		return waypoints [0];
	}

	/// <summary>
	/// The parameter hides the destination field, so the patrol waypoint stays unchanged and
	/// resuming returns to it.
	/// </summary>
	public void Interrupt (Vector3 destination)
	{
		interrupted = true;
		interruptPath.MakePath (ref navMeshAgent, destination);
		currentDestination = destination;
	}

	public Vector3 ResumeOrdinaryRoute ()
	{
		interrupted = false;
		currentDestination = destination.position;
		ordinaryPath.MakePath (ref navMeshAgent, destination.position);
		return destination.position;
	}



	/// <summary>
	/// While interrupted, this returns the detour target without advancing the patrol.
	/// </summary>
	public Vector3 GetNextWaypoint ()
	{
		if (interrupted) {
		} else {
			MoveNext ();
			ordinaryPath.MakePath (ref navMeshAgent, destination.position);
		}
		return currentDestination;
	}

	public Vector3 GetClosestPartialWaypoint ()
	{
		if (interrupted) {
			return interruptPath.GetNextPartialWaypoint ();
		} else {
			return ordinaryPath.GetNextPartialWaypoint ();
		}
	}

	public Vector3 GetCurrentWaypoint ()
	{
		return currentDestination;
	}

	public void AddWaypointWithDelayLegacy (Transform waypoint, float delay)
	{
		waypoints.Add (waypoint);
		waypointDelay.Add (delay);
	}

	public void AddInfo (BaseRoute infoGuard)
	{
		this.infoGuard = infoGuard;
		// The lists returned by the route replace the serialized ones.
		this.waypoints = this.infoGuard.GetAllWaypoints ();
		this.waypointDelay = this.infoGuard.GetAllDelays ();
	}

	public float GetDelay ()
	{
		// Uses index directly, without the wrap done in GetCurrentWaypointDelay.
		return waypointDelay [index];
	}

	public void Initialize ()
	{
		interrupted = false;
		index = 0;
		// Throws if no waypoints are set.
		destination = waypoints [index];
		currentDestination = destination.position;
		ordinaryPath.Reset ();
		interruptPath.Reset ();
	}

	public bool IsThisMasterWaypoint ()
	{
		return ordinaryPath.IsComplete ();
	}

	public bool IsInterruptGoalAchieved ()
	{
		return interruptPath.IsComplete ();
	}

	/// <summary>
	/// Resets only the two paths; index and the interrupted flag stay as they are, unlike
	/// Initialize.
	/// </summary>
	public void Reset ()
	{
		ordinaryPath.Reset ();
		interruptPath.Reset ();
	}
}
