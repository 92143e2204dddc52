using UnityEngine;
using System.Collections;

/// <summary>
/// A ninja's identity and its part in the group: its ID, its rank, whether the player steers it,
/// and the cool-down of its skill. Only an activated ninja walks where the joystick points.
/// </summary>
public class LogicMinion : MonoBehaviour, IIdentificable, IRankable, IControllable, ICoolDown
{
	#region Serialized fields

	[SerializeField] private int id;
	/// <summary>
	/// Speed at full joystick, in units per second.
	/// </summary>
	[Range(0, 20)] public float moveSpeed = 5f;

	#endregion

	#region Private fields

	[SerializeField, ShowOnly] private GroupRank rank;
	[SerializeField, ShowOnly] private bool isActivated;
	private int lastMoveFrame = -1;
	private float coolDownTime;
	private Transform tf;
	private IMoveAgent iMoveAgent;

	#endregion

	#region Properties

	public int ID { get { return id; } set { id = value; } }
	public GroupRank Rank { get { return rank; } }
	public bool IsActivated { get { return isActivated; } }
	public float CoolDownTime { set { coolDownTime = value; } }

	/// <summary>
	/// Enabling starts counting the cool-down from the time set last; disabling stops it before
	/// it completes.
	/// </summary>
	public bool Enabled {
		set {
			StopAllCoroutines();
			if (value)
				StartCoroutine(CoolDownRoutine());
		}
	}

	#endregion

	#region Main methods

	void Awake()
	{
		tf = transform;
		iMoveAgent = GetComponent<IMoveAgent>();
	}

	private IEnumerator CoolDownRoutine()
	{
		yield return new WaitForSeconds(coolDownTime);
		// The action button takes a new press only once the skill has cooled down.
		if (Singleton<InputEventManager>.Exists)
			Singleton<InputEventManager>.Instance.OnCooldownComplete();
	}

	#endregion

	#region Control

	public void SetRank(GroupRank rank)
	{
		this.rank = rank;
	}

	/// <summary>
	/// The player takes this ninja: its agent walks at its own speed from now on.
	/// </summary>
	public void Activate()
	{
		isActivated = true;
		iMoveAgent.MaxSpeed = moveSpeed;
		iMoveAgent.Enable();
	}

	/// <summary>
	/// Hands control away; the ninja slows to a stop where it is.
	/// </summary>
	public void Deactivate()
	{
		if (isActivated)
			Stop();
		isActivated = false;
	}

	/// <summary>
	/// Walks along the direction at the joystick's scale of moveSpeed. Ignored while the ninja is
	/// not activated. The steering commands it every frame it walks.
	/// </summary>
	public void Move(Vector3 direction, float scale)
	{
		if (!isActivated)
			return;
		iMoveAgent.SetVelocity(direction, scale * moveSpeed);
		lastMoveFrame = Time.frameCount;
	}

	/// <summary>
	/// A frame without a command from the steering (a frozen joystick gives none) stops the ninja.
	/// </summary>
	void LateUpdate()
	{
		if (lastMoveFrame >= 0 && lastMoveFrame < Time.frameCount)
		{
			lastMoveFrame = -1;
			Stop();
		}
	}

	public void Stop()
	{
		if (!isActivated)
			return;
		iMoveAgent.SetVelocity(tf.forward, 0f);
	}

	#endregion
}
