using Pathfinding;
using UnityEngine;

/// <summary>
/// Walks a ninja on the ground with its CharacterController, either along a velocity or along a
/// path to a destination found by the Seeker. The speed eases toward the target speed by
/// acceleration, within MaxSpeed scaled by the speed limit, and gravity is added to each move.
/// While it walks forward it has Rotate face where it goes.
/// </summary>
[RequireComponent(typeof(CharacterController), typeof(Seeker))]
public class NavGridAgent : MonoBehaviour, IMoveAgent, IMover, ILimitableSpeed
{
	private enum Mode
	{
		None,
		Velocity,
		Destination
	}

	#region Serialized fields

	[Range(0, 20)] public float maxSpeed = 5f;
	/// <summary>
	/// Units per second the speed changes by each second, up or down.
	/// </summary>
	public float acceleration = 20f;
	/// <summary>
	/// A one-shot destination counts as reached this close on the ground plane.
	/// </summary>
	public float stoppingDistance = 0.1f;
	/// <summary>
	/// A path point is passed once the agent is this close to it.
	/// </summary>
	public float pickNextWaypointDistance = 0.5f;
	/// <summary>
	/// How often a path to a moving destination is asked for again.
	/// </summary>
	public FrameSkip repath;

	#endregion

	#region Private fields

	private Transform tf;
	private CharacterController cc;
	private Seeker seeker;
	private IGravity iGravity;
	private Rotate rotate;

	private Mode mode;
	private Vector3 moveDirection;
	private float targetSpeed;
	[SerializeField, ShowOnly] private float currentSpeed;
	private Target destination;
	private bool automaticUpdate;
	private Path path;
	private int waypoint;
	private bool isStopped;
	private bool isFrozen;
	private float normalizedSpeedLimit = 1f;

	#endregion

	#region Properties

	public float MaxSpeed { get { return maxSpeed; } set { maxSpeed = value; } }
	public float CurrentSpeed { get { return Mathf.Abs(currentSpeed); } }
	public float NormalizedSpeed { get { return maxSpeed > 0f ? Mathf.Abs(currentSpeed) / maxSpeed : 0f; } }
	/// <summary>
	/// While frozen the agent keeps its orders but does not move, so another component can hold
	/// the ninja in place.
	/// </summary>
	public bool Frozen { set { isFrozen = value; } }
	public float NormalizedSpeedLimit { set { normalizedSpeedLimit = value; } }

	#endregion

	#region Main methods

	void Awake()
	{
		tf = transform;
		cc = GetComponent<CharacterController>();
		seeker = GetComponent<Seeker>();
		iGravity = GetComponent<IGravity>();
		rotate = GetComponent<Rotate>();
	}

	void Update()
	{
		if (isFrozen)
			return;

		if (mode == Mode.Destination)
		{
			// A moving destination gets a fresh path now and then; a fixed one keeps its first.
			if (automaticUpdate && repath.IsTargetReached(Time.deltaTime))
				RequestPath();
			UpdateDestinationDirection();
		}

		// Clamping with the limit means a negative target speed walks backward at most as fast.
		float limit = maxSpeed * normalizedSpeedLimit;
		float speed = isStopped ? 0f : Mathf.Clamp(targetSpeed, -limit, limit);
		currentSpeed = Mathf.MoveTowards(currentSpeed, speed, acceleration * Time.deltaTime);

		Vector3 motion = moveDirection * currentSpeed * Time.deltaTime * NinjaTime.timeScale;
		if (mode == Mode.Destination)
		{
			// The last step toward the end of the path stops on it instead of passing it.
			float remaining = tf.position.DistanceXZ(path.vectorPath[path.vectorPath.Count - 1]);
			motion = Vector3.ClampMagnitude(motion, remaining);
		}
		if (iGravity != null)
			motion += iGravity.GetGravity();
		cc.Move(motion);
		if (currentSpeed > 0.01f)
			rotate.ApplyRotation(moveDirection);

		if (mode == Mode.Destination && IsDestinationReached())
		{
			// A one-shot destination disables the agent on arrival, which is how walkers see it.
			if (!automaticUpdate)
				enabled = false;
			else
				currentSpeed = 0f;
		}
	}

	void OnDisable()
	{
		currentSpeed = 0f;
		mode = Mode.None;
	}

	#endregion

	#region Utility functions

	private void RequestPath()
	{
		path = seeker.StartPath(tf.position, destination.position, null);
		waypoint = 0;
	}

	/// <summary>
	/// Points the move at the next path point not yet passed.
	/// </summary>
	private void UpdateDestinationDirection()
	{
		while (waypoint < path.vectorPath.Count - 1 && tf.position.DistanceXZ(path.vectorPath[waypoint]) < pickNextWaypointDistance)
			waypoint++;

		Vector3 direction = path.vectorPath[waypoint] - tf.position;
		direction.y = 0f;
		if (direction.sqrMagnitude > 0.000001f)
			moveDirection = direction.normalized;
	}

	private bool IsDestinationReached()
	{
		return waypoint == path.vectorPath.Count - 1 && tf.position.DistanceXZ(path.vectorPath[waypoint]) <= stoppingDistance;
	}

	#endregion

	#region IMoveAgent implementation

	/// <summary>
	/// Arrival at a one-shot destination disables the agent, so a new destination enables it again.
	/// </summary>
	public void SetDestination(Target destination, float targetSpeed, bool automaticUpdate)
	{
		this.destination = destination;
		this.targetSpeed = targetSpeed;
		this.automaticUpdate = automaticUpdate;
		enabled = true;
		mode = Mode.Destination;
		RequestPath();
		repath.Reset();
	}

	/// <summary>
	/// Only the ground part of the direction counts; a negative speed walks backward along it.
	/// </summary>
	public void SetVelocity(Vector3 direction, float targetSpeed)
	{
		SetDirection(direction);
		this.targetSpeed = targetSpeed;
	}

	public void SetDirection(Vector3 direction)
	{
		direction.y = 0f;
		moveDirection = direction.normalized;
		mode = Mode.Velocity;
	}

	public void ApplyInstantAcceleration()
	{
		float limit = maxSpeed * normalizedSpeedLimit;
		currentSpeed = Mathf.Clamp(targetSpeed, -limit, limit);
	}

	public void ForceStop()
	{
		isStopped = true;
		currentSpeed = 0f;
	}

	public void ForceResume()
	{
		isStopped = false;
	}

	/// <summary>
	/// Drops the orders and the speed; the agent stays enabled and stands still.
	/// </summary>
	public void Reset()
	{
		mode = Mode.None;
		targetSpeed = 0f;
		currentSpeed = 0f;
		moveDirection = Vector3.zero;
		destination = null;
		path = null;
	}

	public bool IsMoving()
	{
		return enabled && !isFrozen && Mathf.Abs(currentSpeed) > 0.01f;
	}

	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}

	#endregion
}
