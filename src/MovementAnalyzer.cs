using UnityEngine;

/// <summary>
/// Reads how fast the ninja actually moved this frame on the ground plane, whatever moved it, and
/// feeds that speed to the animator.
/// </summary>
public class MovementAnalyzer : MonoBehaviour
{
	private Transform tf;
	private IMoveAgent iMoveAgent;
	private Animator animator;
	private Vector3 lastPosition;
	[SerializeField, ShowOnly] private float speed;

	void Awake()
	{
		tf = transform;
		iMoveAgent = GetComponent<IMoveAgent>();
		animator = GetComponentInChildren<Animator>();
	}

	void OnEnable()
	{
		lastPosition = tf.position;
	}

	/// <summary>
	/// Runs after the movers' Update, so the frame's whole move is measured.
	/// </summary>
	void LateUpdate()
	{
		Vector3 delta = tf.position - lastPosition;
		delta.y = 0f;
		lastPosition = tf.position;
		speed = Time.deltaTime > 0f ? delta.magnitude / Time.deltaTime : 0f;

		if (animator.IsHealthy())
		{
			animator.SetFloat(AnimatorHash.MoveSpeed, speed);
			animator.SetFloat(AnimatorHash.NormalizedMoveSpeed, iMoveAgent.NormalizedSpeed);
		}
	}

	void OnDisable()
	{
		speed = 0f;
		if (animator.IsHealthy())
		{
			animator.SetFloat(AnimatorHash.MoveSpeed, 0f);
			animator.SetFloat(AnimatorHash.NormalizedMoveSpeed, 0f);
		}
	}

	public void Enable()
	{
		enabled = true;
	}

	public void Disable()
	{
		enabled = false;
	}
}
