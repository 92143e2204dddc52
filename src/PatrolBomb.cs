/*
 * Patrols a bomb along its assigned route by chaining NavMeshAgentBomb destinations: each arrival
 * event advances to the next waypoint and sends the agent there. The route must be assigned before
 * enabling, and ExplosionBomb disables this component when the bomb explodes.
 */
using UnityEngine;

public class PatrolBomb : MonoBehaviour, IPatrol {
	public int currentWaypointId;
	public Transform currentWaypoint;
	
	public MovementSettingsEnemy movementSettings;
	
	private Transform tf;
	private INavMeshAgent iNavMeshAgent;
	private BaseRoute infoWaypoint;
	private NavMeshAgentBomb navMeshAgentBomb;
	private AudioBomb audioBomb;
	private AudioRobot audioRobot;
	public float ambientSoundDelay = 2f;
	private float ambientSoundCnt = 0f;
	
	#region Interface implementations

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}
	
	public BaseRoute Route {
		get { return infoWaypoint; }
		set { infoWaypoint = value; }
	}
	#endregion
	
	void Awake () {
		navMeshAgentBomb = GetComponent<NavMeshAgentBomb>();
		audioBomb = GetComponentInChildren<AudioBomb>();
		audioRobot = GetComponentInChildren<AudioRobot>();
	}
	
	void OnEnable () {	
		currentWaypointId = 1; // skip spawnpoint
		
		// A route with only the spawnpoint has nowhere to patrol, so the agent is never started.
		if(infoWaypoint.GetAllWaypoints().Count > 1){
			currentWaypoint = infoWaypoint.GetWaypoint(currentWaypointId);
			MoveToCurrentWaypoint();
			navMeshAgentBomb.OnReachedDestination += OnReachedDestination;
		}	
		audioBomb.PlayMovementSound();
	}
	
	void Update () {
		ambientSoundCnt += Time.deltaTime;
		// Ambient sound plays every ambientSoundDelay seconds, 2 by default, for as long as this
		// component is enabled.
		if(ambientSoundCnt > ambientSoundDelay) {
			ambientSoundCnt = 0;
			audioRobot.PlayAmbientSound();
		}
	}
	
	void OnDisable () {
		// The handler is only removed while the object is active; ClearEvents in ExplosionBomb
		// also drops it.
		if(gameObject.activeInHierarchy){
			//Remove event handler
			if(navMeshAgentBomb != null)
				navMeshAgentBomb.OnReachedDestination -= OnReachedDestination;
			if(audioBomb != null)
				audioBomb.StopMovementSound();
		}
	}
	
	void OnReachedDestination () {
		MoveNext();
		MoveToCurrentWaypoint();
	}
	
	void MoveToCurrentWaypoint () {
		navMeshAgentBomb.SetDestination(currentWaypoint.position, movementSettings);
	}
	
	void MoveNext () {
		currentWaypointId++;
		
		// Wraps back to the spawnpoint. Example: with MaxWaypointID 3 the order is 1, 2, 3, 0, 1,
		// and so on.
		if(currentWaypointId > infoWaypoint.MaxWaypointID){
			//!!At the end of the path we need a spawnpoint to come back to.
			currentWaypointId = 0;
		}
		
		currentWaypoint = infoWaypoint.GetWaypoint(currentWaypointId);
	}
	
	#region Interface implementations
	
	public void Reset () {
		currentWaypointId = 1;
		currentWaypoint = null;
	}
	#endregion
}
