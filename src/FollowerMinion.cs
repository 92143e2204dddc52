/*
 * Keeps the object trailing a target at draggleDistance by way of a draggle target, a point behind
 * the leader that each frame eases toward the spot RearAnalyzerMinion reports as free. With line
 * of sight to either point, it drives a speed controller itself. Otherwise it hands the draggle
 * target to the move agent for navigation. Update does nothing while paused or while followTarget
 * evaluates false.
 */
using UnityEngine;
public class FollowerMinion : BaseBehaviour, IFollower, IPausable, IDebugable, IEnableDisable, IResetable
{
	public bool isDebugable;
	[Range(0, 20)] public float draggleDistance;
	[Range(0, 2000)] public float moveAngularSpeed;
	[Range(0, 20)] public float stationaryAngularSpeed;
	[Range(0, 20)] public float maxForwardSpeed;
	[Range(0, 20)] public float maxBackwardSpeed;
	[Range(0, 20)] public float enterInlineRadius;
	[Range(0, 20)] public float exitInLineRadius;
	public LayerMask obstacleMask;
	public Target followTarget;
	public Controller draggleController;
	public Counter exitInLineTime;
	[SerializeField, ShowOnly] private bool isInLine;
	private bool isPaused;
	private Target draggleTarget = new Target();
	private Vector3 moveDirection;
	private IMoveAgent iMoveAgent;
	private Transform tf;
	private IDebug iDebug;
	private RearAnalyzerMinion rearAnalyzerMinion;
	
	public float ForwardSpeed { get { return maxForwardSpeed; } set { maxForwardSpeed = value; } }
	public float Gain { get { return draggleController.Kp; } set { draggleController.Kp = value; } }
	public float DraggleDistance { get { return draggleDistance; } set { draggleDistance = value; } }
	public Target Target { get { return followTarget; } }
	public string Identifier { get { return "FollowerMinion"; } }
	public bool IsPaused { get { return isPaused; } }
	public bool Enabled { get { return enabled; } }
	public bool IsDebugable { get { return isDebugable; } }
	
	void Awake()
	{
		iMoveAgent = GetComponent<IMoveAgent>();
		rearAnalyzerMinion = GetComponent<RearAnalyzerMinion>();
		tf = transform;
		iDebug = GetComponent<IDebug>();
		draggleController.SetSaturation(maxForwardSpeed, -maxBackwardSpeed);
		iMoveAgent.MaxSpeed = maxForwardSpeed;
	}
	
	void OnEnable()
	{
		iDebug.LogEnable(this);
		iMoveAgent.Enable();
	}
	
	void Update()
	{
		if(isPaused || followTarget == false)
			return;
		
		// A draggle target still near the origin counts as unset, so it jumps straight to the rear
		// point instead of easing in from zero.
		if(Mathm.Approx(draggleTarget.position, Vector3.zero, 0.01f))
		{
			Vector3 freeDirection = rearAnalyzerMinion.GetFreeDirection(tf, followTarget.transform, draggleDistance * 1.5f);
			draggleTarget.SetTarget(followTarget.position + freeDirection * draggleDistance);
		}
		
		// Limits are set again each frame, so changes to maxForwardSpeed or maxBackwardSpeed, for
		// example through ForwardSpeed, take effect at once.
		draggleController.SetSaturation(maxForwardSpeed, -maxBackwardSpeed);
		Vector3 direction = rearAnalyzerMinion.GetFreeDirection(tf, followTarget.transform, draggleDistance * 1.5f);
		Vector3 nextPosition = followTarget.position + direction * draggleDistance;
		// Caps the draggle target's movement at 15 units per second, so it does not jump when the
		// free direction changes.
		Vector3 newDraggleTargetPosition = Vector3.MoveTowards(draggleTarget.position, nextPosition, Time.deltaTime * 15f);
		draggleTarget.SetTarget(newDraggleTargetPosition);
		
		if(IsDraggleTargetVisible() || IsFollowTargetVisible()) UseDraggleControl();
		else UseNavigationControl();
		
		iMoveAgent.MaxSpeed = maxForwardSpeed;
	}
	
	void OnDisable()
	{
		// Skips logging and disabling the agent when the whole GameObject is being deactivated
		// rather than just this component.
		if(gameObject.activeInHierarchy)
		{
			iDebug.LogDisable(this);
			iMoveAgent.Disable();
		}
	}
	
	bool IsDraggleTargetVisible()
	{
		Debug.DrawLine(tf.position + Vector3.up * 0.1f, draggleTarget.position, Color.green);
		// The ray starts 0.1 above the pivot, and any obstacleMask hit along it counts as blocked.
		return !Physics.Linecast(tf.position + Vector3.up * 0.1f, draggleTarget.position, obstacleMask);
	}
	
	bool IsFollowTargetVisible()
	{
		Debug.DrawLine(tf.position + Vector3.up * 0.1f, followTarget.position, Color.yellow);
		return !Physics.Linecast(tf.position + Vector3.up * 0.1f, followTarget.position, obstacleMask);
	}
	
	void UseDraggleControl()
	{
		moveDirection = draggleTarget.position - tf.position;
		moveDirection.y = 0f;
		float error;
		// Feedback is minus the XZ distance to the draggle target, with its sign flipped when the
		// target lies behind, so the controller sees which side the target is on.
		float feedBack = -Vector3Extensions.DistanceXZ(tf.position, draggleTarget.position);
		if(TransformExtensions.TargetLocationFrontBack(tf, draggleTarget) == Position.Behind)
			feedBack *= -1f;
		moveDirection.Normalize();
		Vector3 followDirection;
		float distToDraggleTarget = Vector3Extensions.DistanceXZ(tf.position, draggleTarget.position);
		// Hysteresis: coming inside enterInlineRadius restarts exitInLineTime and enters in-line
		// mode. Leaving needs the distance to be beyond exitInLineRadius and the counter to
		// complete, so brief drifts outside do not toggle the mode.
		if(distToDraggleTarget < enterInlineRadius)
		{
			exitInLineTime.Reset();
			isInLine = true;
		}
		if(distToDraggleTarget > exitInLineRadius && exitInLineTime.Update() == TimerState.Complete)
			isInLine = false;
		
		if(isInLine)
		{
			// In line, the controller tracks the leader itself against a setpoint of
			// -draggleDistance, which holds the follower that far away. For example, with
			// draggleDistance 3 and the leader 5 units off, feedback is -5 against -3.
			feedBack = -Vector3Extensions.DistanceXZ(tf.position, followTarget.position);
			followDirection = followTarget.position - tf.position;
			followDirection.y = 0f;
			error = draggleController.Update(Time.deltaTime, feedBack, -draggleDistance);
		}
		else
		{
			followDirection = draggleTarget.position - tf.position;
			followDirection.y = 0f;
			error = draggleController.Update(Time.deltaTime, feedBack, 0f);
		}

		// The controller output is applied as a signed speed along the current facing.
		iMoveAgent.SetVelocity(tf.forward, error);
	}
	
	public void UseNavigationControl()
	{
		iMoveAgent.SetDestination(draggleTarget, maxForwardSpeed, true);
	}
	
	public void SetTarget(Transform target, float draggleDistance)
	{
		this.draggleDistance = draggleDistance;
		this.followTarget.SetTarget(target);
	}
	
	public void Pause()
	{
		isPaused = true;
	}
	
	public void UnPause()
	{
		isPaused = false;
	}
	
	public void Enable()
	{
		enabled = true;
	}
	
	public void Disable()
	{
		enabled = false;
	}
	
	public void Reset()
	{
		draggleTarget.Reset();
		followTarget.Reset();
	}
	
	public void ForceExitInline()
	{
	}
}
