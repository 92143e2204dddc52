/*
 * Drives a bomb's NavMeshAgent to one destination at a time, using this component's enabled state
 * as the moving state. SetDestination stores the movement settings and enables it. Update scales
 * speed by the environment's time scale, switches speed and plays footsteps on timers, and
 * disables it on arrival. Disabling stops the agent and, while the object is active, raises
 * OnReachedDestination at the end of that frame.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using PathologicalGames;

public class NavMeshAgentBomb : BaseBehaviour, INavMeshAgentRobot {

	private NavMeshAgent navMeshAgent;
	public LookAtConstraint lookAtConstraint;
	private MovementSettingsEnemy movementSettings;
	private Transform tf;
	private AudioRobot audioRobot;
	private bool isMoving;
	public bool updateRotation;
	private float time;
	public float footstepDelay = .15f;
	private float footstepTime;
	/// <summary>
	/// The speed the movement settings give; the agent rolls at it times the environment's time
	/// scale.
	/// </summary>
	private float moveSpeed;


	void Awake(){
		navMeshAgent = GetComponent<NavMeshAgent>();
		audioRobot = GetComponentInChildren<AudioRobot>();		
		tf = transform;
	}

	void OnEnable(){
		navMeshAgent.updateRotation = updateRotation;
		// This reads movementSettings, so enabling must go through SetDestination, which stores
		// them first.
		moveSpeed = movementSettings.GetMoveSpeed();
		navMeshAgent.avoidancePriority = baseAvoidancePriority;

		lookAtConstraint.enabled = !updateRotation;
		if( updateRotation){
			lookAtConstraint.noTargetMode = UnityConstraints.NO_TARGET_OPTIONS.DoNothing;
		}

		time = 0;
		footstepTime = 0;
	}

	void Update(){
		navMeshAgent.speed = moveSpeed * EnvironmentTime.timeScale;
		if(isMoving){
			if (lookAtConstraint && !updateRotation)
				lookAtConstraint.position = tf.position + navMeshAgent.velocity;

			footstepTime += Time.deltaTime;
			time += Time.deltaTime;
			// Example: with timeBetweenSpeedSwitches at 1, a new speed is picked about once per
			// second of travel. Footsteps sound every footstepDelay, 0.15 s by default.
			if(time > movementSettings.timeBetweenSpeedSwitches){
				time = 0;
				moveSpeed = movementSettings.GetNextMoveSpeed();
			}
			
			if(footstepTime > footstepDelay){
				footstepTime = 0;
				audioRobot.PlayFootstep();
			}

			// The 0.05 margin counts near arrivals as reached once the path is computed; disabling
			// then raises the arrival event.
			if(!navMeshAgent.pathPending && navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + .05f){
				Enabled = false;
			}
		}
	}
	
	void OnDisable(){
		// Priority drops to 0 while idle and is restored from baseAvoidancePriority on the next
		// enable.
		navMeshAgent.avoidancePriority = 0;
		if(gameObject.activeInHierarchy){
			// Deferred to the end of the frame so the callback runs after this disable. Stop takes
			// this path too, so braking is also followed by an arrival event.
			StartCoroutine(EnableCallbacksAtEndOfFrame());
		}
			
		if(navMeshAgent.IsHealthy()){
			navMeshAgent.Stop();
		}
		
		if(lookAtConstraint != null){
			lookAtConstraint.enabled = false;
		}
		
		if(navMeshAgent.IsHealthy()){
			navMeshAgent.enabled = false;
		}		
		isMoving = false;
		
	}
	
	IEnumerator EnableCallbacksAtEndOfFrame(){
		yield return new WaitForEndOfFrame();
		if(OnReachedDestination != null)
			OnReachedDestination();
	}
	
	#region Interface implementations
	
	public int BaseAvoidancePriority {
		get { return baseAvoidancePriority; }
		set { baseAvoidancePriority = value; }
	}
	
	public bool IsMoving {
		get { return enabled || isMoving; }
	}
	
	public bool IsWalking {
		get { return enabled || isMoving; }
	}
	
	public bool IsBraking {
		get { return false; }
	}
	
	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}	
	
	public event AgentAction OnReachedDestination;
	public event AgentAction OnStartedMoving;
	public event AgentAction OnBraking;

	int baseAvoidancePriority;
	
	public void SetDestination (Vector3 destination, MovementSettingsEnemy movementSettings) {
		// The agent is enabled first because every disable switches it off.
		navMeshAgent.enabled = true;
		
		this.movementSettings = movementSettings;
		// OnStartedMoving fires only when the agent accepts the destination; moving starts either
		// way.
		if(navMeshAgent.SetDestination(destination)){
			if(OnStartedMoving != null)
				OnStartedMoving();
		}
		
		navMeshAgent.Resume();
		isMoving = true;
		enabled = true;
	}
	
	public void Stop () {
		if(OnBraking != null)
			OnBraking();

		enabled = false;
	}
	
	public void ClearEvents () {
		OnReachedDestination = null;
		OnBraking = null;
		OnStartedMoving = null;
	}
	#endregion
}
