using UnityEngine;
using UnityEngine.AI;
using System.Collections;

/// <summary>
/// Walks a guard to a destination on the nav mesh. The component is enabled while the guard is on
/// its way; on arrival it disables itself and raises OnReachedDestination at the end of that frame.
/// A destination behind the guard can make it turn around on the spot first.
/// </summary>
public class NavMeshAgentGuard : BaseBehaviour, IAgentEvents, INavMeshAgent, IClearableEvents, IFreezeable, ITurnAroundSpeed {

	private Transform tf;
	private NavMeshAgent navMeshAgent;
	private Animator animator;
	private ITurnAround iTurnAround;
	private MovementSettingsGuard movementSettings;
	private int baseAvoidancePriority;
	private bool frozen;
	private float walkSpeed;

	[Header("Settings")]
	/// <summary>
	/// A destination further round than this many degrees from the guard's forward counts as
	/// behind it.
	/// </summary>
	[Range(90f, 180f)]
	public float turnAroundAngle = 135f;
	public float turnAroundSpeed = 1f;

	[Header("Debug")]
	[ShowOnly] public Vector3 destination;
	[ShowOnly] public bool isTurningAround;
	[ShowOnly] public bool isBraking;
	[ShowOnly] public bool stopAtDestination;
	[ShowOnly] public bool useBrake;

	public event AgentAction OnReachedDestination;

	#region Interface implementations

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

	public int BaseAvoidancePriority {
		get { return baseAvoidancePriority; }
		set { baseAvoidancePriority = value; }
	}

	/// <summary>
	/// A frozen guard keeps its destination but stands still until it is unfrozen.
	/// </summary>
	public bool Frozen {
		get { return frozen; }
		set {
			frozen = value;
			if (enabled && navMeshAgent.IsHealthy())
				navMeshAgent.isStopped = value || isTurningAround;
		}
	}

	public float TurnAroundSpeed {
		get { return turnAroundSpeed; }
		set { turnAroundSpeed = value; }
	}
	#endregion

	void Awake() {
		tf = transform;
		navMeshAgent = GetComponent<NavMeshAgent>();
		animator = GetComponentInChildren<Animator>();
		iTurnAround = GetComponent<ITurnAround>();
		walkSpeed = navMeshAgent.speed;
	}

	void OnEnable() {
		navMeshAgent.avoidancePriority = baseAvoidancePriority;
	}

	void Update() {
		// The walk starts only once a turn on the spot has finished.
		if (isTurningAround) {
			if (iTurnAround.Enabled)
				return;
			isTurningAround = false;
			Walk();
		}

		navMeshAgent.speed = walkSpeed * GuardTime.timeScale;
		animator.SetFloat(AnimatorHash.WalkSpeed, navMeshAgent.speed > 0f ? navMeshAgent.velocity.magnitude / navMeshAgent.speed : 0f);

		float remainingDistance = navMeshAgent.remainingDistance;

		// Braking starts brakeDistance before the destination and ends with the walk.
		if (useBrake && !isBraking && remainingDistance <= movementSettings.brakeDistance) {
			isBraking = true;
			animator.SetBool(AnimatorHash.Brake, true);
		}

		// Like the bomb's agent, a 0.05 margin counts a near arrival as reached once the path is
		// computed.
		if (!navMeshAgent.pathPending && remainingDistance <= navMeshAgent.stoppingDistance + 0.05f) {
			Enabled = false;
		}
	}

	void OnDisable() {
		navMeshAgent.avoidancePriority = 0;
		isTurningAround = false;

		if (isBraking && animator.IsHealthy())
			animator.SetBool(AnimatorHash.Brake, false);
		isBraking = false;

		if (animator.IsHealthy()) {
			animator.SetBool(AnimatorHash.Walk, false);
			animator.SetFloat(AnimatorHash.WalkSpeed, 0f);
		}

		// The path is kept, so its status still tells the listeners whether the destination was
		// reachable; only the walking stops.
		if (navMeshAgent.IsHealthy() && (stopAtDestination || !gameObject.activeInHierarchy))
			navMeshAgent.isStopped = true;

		if (gameObject.activeInHierarchy) {
			// A listener that sets the next destination then runs after this disable has finished.
			StartCoroutine(RaiseReachedDestinationAtEndOfFrame());
		}
	}

	IEnumerator RaiseReachedDestinationAtEndOfFrame() {
		yield return Yielders.EndOfFrame;
		if (OnReachedDestination != null)
			OnReachedDestination();
	}

	void Walk() {
		navMeshAgent.SetDestination(destination);
		navMeshAgent.isStopped = frozen;
		animator.SetBool(AnimatorHash.Walk, true);
	}

	bool IsBehind(Vector3 position) {
		Vector3 direction = position - tf.position;
		direction.y = 0f;
		return direction.sqrMagnitude > 0.0001f && Vector3.Angle(tf.forward, direction) > turnAroundAngle;
	}

	/// <summary>
	/// Walks to destination. stopAtDestination halts the guard there instead of letting it walk on
	/// into the next call; brake slows it down over the last brakeDistance and lets it stop
	/// currentBrakeDistance short of the destination; turnAround lets it turn on the spot first
	/// when the destination lies behind it.
	/// </summary>
	public void SetDestination(Vector3 destination, MovementSettingsGuard movementSettings, bool stopAtDestination, bool brake, bool turnAround) {
		this.destination = destination;
		this.movementSettings = movementSettings;
		this.stopAtDestination = stopAtDestination;
		useBrake = brake;

		// A pending arrival of the previous walk is dropped.
		StopAllCoroutines();

		navMeshAgent.enabled = true;
		navMeshAgent.stoppingDistance = brake ? movementSettings.currentBrakeDistance : 0f;

		if (isBraking) {
			isBraking = false;
			animator.SetBool(AnimatorHash.Brake, false);
		}

		if (turnAround && !isTurningAround && IsBehind(destination)) {
			isTurningAround = true;
			navMeshAgent.isStopped = true;
			iTurnAround.TurnAround(turnAroundSpeed);
		}
		else if (!isTurningAround) {
			Walk();
		}

		enabled = true;
	}

	public void ClearEvents() {
		OnReachedDestination = null;
	}
}
