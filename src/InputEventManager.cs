using UnityEngine;

/// <summary>
/// Relays the player's input to the current ninja and to whoever listens. Pressing the action
/// button charges the current ninja's skill and releasing it fires the skill; a new press is
/// taken only after that skill's cool-down has completed.
/// </summary>
public class InputEventManager : Singleton<InputEventManager>
{
	public event MonoAction OnClickActionButton;
	public event MonoAction OnStartedMovingJoystick;

	[ShowOnly] public bool isClickingActionButton;
	[SerializeField, ShowOnly] private bool isCoolingDown;

	private ISkill chargingSkill;

	void Awake()
	{
		CacheSingleton(this);
	}

	#region Action button

	/// <summary>
	/// Ignored while held already or cooling down. A current ninja without a skill only marks the
	/// button as held.
	/// </summary>
	public void OnPointerDownActionButton()
	{
		if (isClickingActionButton || isCoolingDown)
			return;

		isClickingActionButton = true;
		chargingSkill = Singleton<MinionManager>.Instance.currentMinion.GetComponent<ISkill>();
		if (chargingSkill != null)
			chargingSkill.Charge();
	}

	/// <summary>
	/// Fires the skill charged by the press, which then cools down, and tells the listeners.
	/// </summary>
	public void OnPointerUpActionButton()
	{
		if (!isClickingActionButton)
			return;

		isClickingActionButton = false;
		if (chargingSkill != null)
		{
			isCoolingDown = true;
			chargingSkill.Activate();
			chargingSkill = null;
		}

		if (OnClickActionButton != null)
			OnClickActionButton();
	}

	/// <summary>
	/// Drops a press without firing: the charging skill is switched off and no cool-down follows.
	/// </summary>
	public void AbortActionButton()
	{
		isClickingActionButton = false;
		if (chargingSkill != null)
		{
			chargingSkill.Disable();
			chargingSkill = null;
		}
	}

	public void OnCooldownComplete()
	{
		isCoolingDown = false;
	}

	#endregion

	#region Joystick

	/// <summary>
	/// The joysticks call this on the frame a touch starts to move the ninja.
	/// </summary>
	public void RaiseOnStartedMovingJoystick()
	{
		if (OnStartedMovingJoystick != null)
			OnStartedMovingJoystick();
	}

	#endregion
}
