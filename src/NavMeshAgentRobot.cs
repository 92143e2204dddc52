using UnityEngine;
using UnityEngine.AI;
using System.Collections;

/// <summary>
/// Walks a robot along the nav mesh with stepping footsteps, and reports reaching, starting and
/// stopping through events. The feet and head face the way on their own look-at components.
/// </summary>
public class NavMeshAgentRobot : BaseBehaviour, INavMeshAgentRobot, IAgentEvents {

	private NavMeshAgent navMeshAgent;
	private MovementSettingsEnemy movementSettings;
	private AudioRobot audioRobot;
	private bool isMoving;
	private bool reached;
	private float time;
	public float footstepDelay = .3f;
	private float footstepTime;
	/// <summary>
	/// The speed the movement settings give; the agent walks at it times the environment's time
	/// scale.
	/// </summary>
	private float moveSpeed;

	int baseAvoidancePriority;

	void Awake() {
		navMeshAgent = GetComponent<NavMeshAgent>();
		audioRobot = GetComponentInChildren<AudioRobot>();
	}

	void OnEnable() {
		// The feet turn the robot, not the agent.
		navMeshAgent.updateRotation = false;
		// movementSettings is only set by SetDestination, so enabling before any SetDestination
		// call throws here.
		moveSpeed = movementSettings.GetMoveSpeed();
		navMeshAgent.avoidancePriority = baseAvoidancePriority;

		time = 0;
		footstepTime = 0;
	}

	void Update() {
		navMeshAgent.speed = moveSpeed * EnvironmentTime.timeScale;
		if (isMoving) {
			footstepTime += Time.deltaTime;
			time += Time.deltaTime;
			// Speed changes every timeBetweenSpeedSwitches seconds of movement.
			if (time > movementSettings.timeBetweenSpeedSwitches) {
				time = 0;
				moveSpeed = movementSettings.GetNextMoveSpeed();
			}

			if (footstepTime > footstepDelay) {
				footstepTime = 0;
				audioRobot.PlayFootstep();
			}

			// The 0.05 margin counts near arrivals as reached; disabling then raises the arrival
			// event.
			if (!navMeshAgent.pathPending && navMeshAgent.remainingDistance <= navMeshAgent.stoppingDistance + .05f) {
				reached = true;
				Enabled = false;
			}
		}
	}

	void OnDisable() {
		navMeshAgent.avoidancePriority = 0;
		if (navMeshAgent.IsHealthy())
			navMeshAgent.Stop();
		// Only an arrival raises the event; Stop from spotting or stunning does not move the patrol
		// on.
		if (reached && gameObject.activeInHierarchy) {
			// The arrival event waits until end of frame so a handler that sets a new destination
			// runs after this disable finishes, not inside it.
			StartCoroutine(EnableCallbacksAtEndOfFrame());
		}
		reached = false;

		if (navMeshAgent.IsHealthy()) {
			navMeshAgent.Stop();
		}
		isMoving = false;
	}

	IEnumerator EnableCallbacksAtEndOfFrame() {
		yield return new WaitForEndOfFrame();
		if (OnReachedDestination != null)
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

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

	public event AgentAction OnReachedDestination;
	public event AgentAction OnStartedMoving;
	public event AgentAction OnBraking;

	public void SetDestination(Vector3 destination, MovementSettingsEnemy movementSettings) {
		navMeshAgent.enabled = true;

		this.movementSettings = movementSettings;
		if (navMeshAgent.SetDestination(destination)) {
			if (OnStartedMoving != null)
				OnStartedMoving();
		}

		navMeshAgent.Resume();
		reached = false;
		isMoving = true;
		enabled = true;
	}

	/// <summary>
	/// Halts the robot where it stands without raising the arrival event.
	/// </summary>
	public void Stop() {
		if (OnBraking != null)
			OnBraking();

		enabled = false;
	}

	public void ClearEvents() {
		OnReachedDestination = null;
		OnBraking = null;
		OnStartedMoving = null;
	}
	#endregion
}
