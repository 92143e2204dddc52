using UnityEngine;

/// <summary>
/// Lever a ninja pulls from its zone (ZoneTriggerDoorActivator), or a missile switches
/// (OnMissileHitDoorActivator). The animator's Enabled bool moves the handle.
/// </summary>
[SelectionBase]
public class Lever : DoorActivator
{
	private Animator animator;

	public override DoorActivatorType ActivatorType { get { return DoorActivatorType.Lever; } }

	public override string Identifier { get { return "Lever"; } }

	protected override void Awake()
	{
		base.Awake();
		animator = GetComponent<Animator>();
	}

	protected override void SwitchOn()
	{
		animator.SetBool(AnimatorHash.Enabled, true);
		base.SwitchOn();
	}

	protected override void SwitchOff()
	{
		animator.SetBool(AnimatorHash.Enabled, false);
		base.SwitchOff();
	}

	public override void Reset()
	{
		base.Reset();
		animator.SetBool(AnimatorHash.Enabled, false);
	}
}
