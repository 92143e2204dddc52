using UnityEngine;

/// <summary>
/// Trails the ninja ahead of it in the group: it walks to a point draggleDistance from that ninja,
/// on the side the leader's collision analyzer finds free (behind it when nothing is in the way),
/// faster the farther the point is, and stands once it is in line there.
/// </summary>
public class FollowerMinion2 : MonoBehaviour, IFollower
{
	#region Serialized fields

	public Target followTarget;
	[Range(0, 20)] public float draggleDistance = 1.5f;
	[Range(0, 20)] public float maxForwardSpeed = 6f;
	/// <summary>
	/// In line once closer than enterInlineRadius to its point, out of line again only beyond
	/// exitInLineRadius, so it does not start and stop on every small step of the leader.
	/// </summary>
	[Range(0, 20)] public float enterInlineRadius = 0.2f;
	[Range(0, 20)] public float exitInLineRadius = 0.6f;
	/// <summary>
	/// Speed per unit of distance to the point, up to maxForwardSpeed.
	/// </summary>
	public Controller draggleController;

	#endregion

	#region Private fields

	[SerializeField, ShowOnly] private bool isInLine;
	private Target draggleTarget = new Target();
	private Transform tf;
	private IMoveAgent iMoveAgent;
	private CollisionAnalyzerNinja leaderAnalyzer;

	#endregion

	#region Properties

	public bool Enabled { get { return enabled; } }
	public float ForwardSpeed { get { return maxForwardSpeed; } set { maxForwardSpeed = value; } }
	public float Gain { get { return draggleController.Kp; } set { draggleController.Kp = value; } }
	public float DraggleDistance { get { return draggleDistance; } set { draggleDistance = value; } }

	#endregion

	#region Main methods

	void Awake()
	{
		tf = transform;
		iMoveAgent = GetComponent<IMoveAgent>();
	}

	void OnEnable()
	{
		isInLine = false;
		iMoveAgent.Enable();
	}

	void Update()
	{
		if (!followTarget)
			return;

		Vector3 freeDirection = leaderAnalyzer != null ? leaderAnalyzer.GetFreeDirection(tf) : -followTarget.transform.forward;
		draggleTarget.SetTarget(followTarget.position + freeDirection * draggleDistance);

		float distance = tf.position.DistanceXZ(draggleTarget.position);
		if (distance < enterInlineRadius)
			isInLine = true;
		else if (distance > exitInLineRadius)
			isInLine = false;

		draggleController.SetSaturation(maxForwardSpeed, 0f);
		// Feedback is the negative distance, so the speed grows with it; in line the target is
		// where the follower already stands.
		float speed = isInLine ? 0f : draggleController.Update(Time.deltaTime, -distance, 0f);
		iMoveAgent.SetDestination(draggleTarget, speed, true);
	}

	/// <summary>
	/// Skipped when the whole object is going inactive; otherwise the follower stops where it is.
	/// </summary>
	void OnDisable()
	{
		if (gameObject.activeInHierarchy)
			iMoveAgent.Reset();
	}

	#endregion

	#region IFollower implementation

	/// <summary>
	/// The leader's CollisionAnalyzerNinja, when it has one, picks the free side to trail on.
	/// </summary>
	public void SetTarget(Transform target, float draggleDistance)
	{
		this.draggleDistance = draggleDistance;
		followTarget.SetTarget(target);
		leaderAnalyzer = target.GetComponent<CollisionAnalyzerNinja>();
		isInLine = false;
	}

	public void ForceExitInline()
	{
		isInLine = false;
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
		followTarget.Reset();
		draggleTarget.Reset();
		leaderAnalyzer = null;
	}

	#endregion
}
