using UnityEngine;

/// <summary>
/// A guard's attack state, entered when its light cone spots a ninja. Patrol, notice, search and
/// love stop; the guard walks towards the ninja until it stands within fireDistance facing it with a
/// clear line of sight, then charges its weapon and fires, again and again while that holds. Once
/// the ninja has been out of sight for loseTargetTime, the guard goes to look where it last saw it.
/// </summary>
public class SpotGuard : BaseBehaviour, ISpot, IDebugable {
	[Header("References")]
	public Transform head;
	public SearchGuard2 searchGuard;

	[Header("Settings")]
	/// <summary>
	/// What blocks the guard's sight; the ninjas' own colliders must stay off it.
	/// </summary>
	public LayerMask raycastMask;
	public MovementSettingsGuard movementSettings;
	public float fireDistance;
	/// <summary>
	/// How far round from straight ahead, in degrees, the ninja may stand and still be shot at.
	/// </summary>
	[Range(0f, 90f)]
	public float fireAngle;
	public float lookAtSpeed;
	public float loseTargetTime;

	public bool isDebugable;

	private Transform tf;
	private IActivatable iActivatable;
	private IPatrol iPatrol;
	private INotice iNotice;
	private NoticeGuard noticeGuard;
	private ILoving iLoving;
	private IStun iStun;
	private IWeapon iWeapon;
	private ITurnAround iTurnAround;
	private NavMeshAgentGuard navMeshAgentGuard;
	private HeadLeftRight headLeftRight;
	private ShoulderLeftRight shoulderLeftRight;
	private LookAtWaypointsGuard lookAtWaypointsGuard;
	private RotateGuard rotateGuard;
	private Animator animator;
	private AudioGuard audioGuard;
	private IDebug iDebug;
	private DebugGuard debugGuard;

	private Transform currentTarget;
	private IDetectable currentDetectable;
	private Target lookTarget = new Target();
	private Vector3 lastSeenPosition;
	private float timeOutOfSight;

	public bool Enabled {
		get { return enabled; }
		set { enabled = value; }
	}

	public string Identifier {
		get { return "<color=red>SpotGuard</color>"; }
	}

	public bool IsDebugable {
		get { return isDebugable; }
	}

	void Awake() {
		tf = transform;
		iActivatable = GetComponent<IActivatable>();
		iPatrol = GetComponent<IPatrol>();
		iNotice = GetComponent<INotice>();
		noticeGuard = GetComponent<NoticeGuard>();
		iLoving = GetComponent<ILoving>();
		iStun = GetComponent<IStun>();
		iWeapon = GetComponent<IWeapon>();
		iTurnAround = GetComponent<ITurnAround>();
		navMeshAgentGuard = GetComponent<NavMeshAgentGuard>();
		headLeftRight = GetComponent<HeadLeftRight>();
		shoulderLeftRight = GetComponent<ShoulderLeftRight>();
		lookAtWaypointsGuard = GetComponent<LookAtWaypointsGuard>();
		rotateGuard = GetComponent<RotateGuard>();
		animator = GetComponentInChildren<Animator>();
		audioGuard = GetComponentInChildren<AudioGuard>();
		iDebug = GetComponent<IDebug>();
		debugGuard = GetComponent<DebugGuard>();
	}

	void OnEnable() {
		if (isDebugable) iDebug.LogEnable(this);

		// Notice goes first: it drops its search and love handlers, so switching those states off
		// below does not send the guard back to its patrol.
		noticeGuard.Enabled = false;
		searchGuard.Enabled = false;
		iLoving.Enabled = false;
		iPatrol.Enabled = false;
		if (rotateGuard.Enabled) rotateGuard.AbortRotation();
		lookAtWaypointsGuard.enabled = false;

		lastSeenPosition = currentTarget.position;
		timeOutOfSight = 0f;

		animator.SetBool(AnimatorHash.SpotLaser, true);
		audioGuard.PlayTargetFound();

		lookTarget.SetTarget(currentTarget);
		headLeftRight.LookAt(lookTarget, lookAtSpeed, false);
		shoulderLeftRight.LookAt(lookTarget, lookAtSpeed, false);
	}

	void Update() {
		bool isNinjaVisible = IsNinjaVisible();
		if (isNinjaVisible) {
			lastSeenPosition = currentTarget.position;
			timeOutOfSight = 0f;
		}
		else {
			timeOutOfSight += GuardTime.deltaTime;
		}

		Vector3 toTarget = lastSeenPosition - tf.position;
		toTarget.y = 0f;
		bool isNinjaInFrontOfMe = Vector3.Angle(tf.forward, toTarget) <= fireAngle;
		bool amICloseEnoughToFire = toTarget.magnitude <= fireDistance;
		bool isTargetLost = timeOutOfSight >= loseTargetTime;

		debugGuard.isNinjaVisible = isNinjaVisible;
		debugGuard.isNinjaInFrontOfMe = isNinjaInFrontOfMe;
		debugGuard.amICloseEnoughToFire = amICloseEnoughToFire;
		debugGuard.isTargetOutsideShootingRange = !amICloseEnoughToFire;
		debugGuard.amIDoingAnyMovement = navMeshAgentGuard.Enabled;
		debugGuard.amIWalkingOrTurningAround = navMeshAgentGuard.Enabled || iTurnAround.Enabled;
		debugGuard.isTargetLost = isTargetLost;

		// The guard stands still while the weapon runs its cycle, and finishes a turn on the spot
		// before it acts.
		if (iWeapon.IsCharging || iWeapon.IsChargingOrFiring || iTurnAround.Enabled)
			return;

		if (isTargetLost) {
			if (isDebugable) iDebug.Log(this, "Target lost");
			enabled = false;
			return;
		}

		if (isNinjaVisible && amICloseEnoughToFire) {
			navMeshAgentGuard.Enabled = false;

			if (isNinjaInFrontOfMe) {
				if (isDebugable) iDebug.Log(this, "Charging");
				iWeapon.Charge();
			}
			else {
				// Turns on the spot until the ninja is in front.
				tf.rotation = Quaternion.RotateTowards(tf.rotation, Quaternion.LookRotation(toTarget), movementSettings.angularSpeedStationary * GuardTime.deltaTime);
			}
		}
		else if (toTarget.magnitude > movementSettings.brakeDistance) {
			// Walks on towards the ninja, or to where it was last seen; a destination that moved is
			// set again.
			if (!navMeshAgentGuard.Enabled || (navMeshAgentGuard.destination - lastSeenPosition).sqrMagnitude > 0.25f)
				navMeshAgentGuard.SetDestination(lastSeenPosition, movementSettings, true, false, false);
		}
	}

	void OnDisable() {
		if (isDebugable) iDebug.LogDisable(this);

		if (animator.IsHealthy())
			animator.SetBool(AnimatorHash.SpotLaser, false);

		lookTarget.Reset();
		currentTarget = null;
		currentDetectable = null;

		// A guard being switched off or stunned does nothing more; otherwise it goes to look where
		// it last saw the ninja, or back to its patrol when it cannot notice that.
		if (gameObject.activeInHierarchy && iActivatable.Enabled && !iStun.IsStunned) {
			navMeshAgentGuard.Enabled = false;
			audioGuard.PlayTargetLost();
			if (!iNotice.AddPosition(null, lastSeenPosition, true))
				iPatrol.Enabled = true;
		}
	}

	/// <summary>
	/// Anything on raycastMask between the head and the ninja blocks the sight, and a ninja that
	/// cannot be detected any more (dead, or in ghost mode) is not seen either.
	/// </summary>
	private bool IsNinjaVisible() {
		return currentTarget != null && currentTarget.gameObject.activeInHierarchy &&
			(currentDetectable == null || currentDetectable.IsDetectable) &&
			!Physics.Linecast(head.position, currentTarget.position, raycastMask);
	}

	private void SetTarget(Transform target) {
		currentTarget = target;
		currentDetectable = target.GetComponentInParent<IDetectable>();
	}

	#region ISpot
	/// <summary>
	/// An active guard that is not stunned locks on to the first target it spots and keeps it
	/// until it loses it.
	/// </summary>
	public void AddTarget(Transform target) {
		if (!iActivatable.Enabled || iStun.IsStunned || enabled)
			return;

		SetTarget(target);
		enabled = true;
	}

	/// <summary>
	/// Like AddTarget, but also switches an attacking guard to the new target.
	/// </summary>
	public void ForceAddTarget(Transform target) {
		if (!iActivatable.Enabled || iStun.IsStunned)
			return;

		SetTarget(target);
		lastSeenPosition = target.position;
		timeOutOfSight = 0f;
		if (enabled) {
			lookTarget.SetTarget(target);
		}
		else {
			enabled = true;
		}
	}
	#endregion
}
