/*
 * Supplies a per-frame vertical step for a mover. The step points down, scaled by gravityModifier,
 * while airborne, and is the small constant smallGravity otherwise. Grounding comes from a
 * downward raycast. Other components, such as JumpMinion, change the modifier, and Start and
 * OnDisable set it back to 1.
 */
using UnityEngine;

public class GravityMinion : BaseBehaviour, IGravity
{
	private Transform tf;
	private Vector3 gravityDirection;
	public float gravity;
	[ShowOnly] public float gravityModifier;
	public Vector3 raycastOffsetY;
	public float raycastLength;
	public float floorOffset;
	public LayerMask raycastMask;
	[SerializeField, ShowOnly] private bool isGrounded;
	public Vector3 smallGravity = new Vector3(0, 0.01f, 0);
	public FrameSkip frameSkip;

	public float GravityModifier { get { return gravityModifier; } set { gravityModifier = value; } }
	
	void Awake()
	{
		tf = transform;
		isGrounded = true;
	}
	
	void Start()
	{
		gravityModifier = 1;
	}
	
	void Update()
	{
		// The ground check runs only on frames frameSkip allows while a GameplayManager exists and
		// is playing. Otherwise isGrounded keeps its last value, which is true from Awake.
		if(frameSkip.IsTargetReached(Time.unscaledDeltaTime) && Singleton<GameplayManager>.ExistsNoSearch && Singleton<GameplayManager>.Instance.IsPlaying)
		{
			isGrounded = Physics.Raycast(tf.position + raycastOffsetY, new Vector3(0, -1, 0), raycastLength, raycastMask);
		}
	}
	
	void OnDrawGizmosSelected()
	{
		if(!tf)
			return;
		
		Vector3 p = tf.position + raycastOffsetY;
		RaycastHit hit;
		bool hitSomething = Physics.Raycast(p, -Vector3.up, out hit, raycastLength, raycastMask);
		
		if(!hitSomething)
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(p, p - Vector3.up * raycastLength);
		}
		else
		{
			Gizmos.color = Color.green;
			Gizmos.DrawLine(p, hit.point);
			Gizmos.color = Color.red;
			Gizmos.DrawLine(hit.point, p - Vector3.up * raycastLength);
		}
	}
	
	void OnDisable()
	{
		gravityModifier = 1;
	}
	
	public Vector3 GetGravity()
	{
		if(enabled && !isGrounded)
		{
			// Gravity 9.8, a 0.02 s frame and modifier 1 give a y of -0.196. With positive
			// gravity, a negative modifier turns the step upward.
			gravityDirection.y = -gravity * Time.deltaTime * gravityModifier;
			return gravityDirection;
		}
		else
		{
			return smallGravity;
		}
	}
	
	public void LevelOut()
	{
		if(tf.position.y > 0.00001f)
			tf.SetY(0.001f);
	}
}
