using UnityEngine;

/// <summary>
/// Floor plate that holds its doors open while something stands on it: its StepperTrigger child
/// switches it on at the first overlap and off when the last one leaves. Its glow fades in while it
/// is on.
/// </summary>
[SelectionBase]
public class Stepper : DoorActivator
{
	private IFadeableAlpha glow;

	public override DoorActivatorType ActivatorType { get { return DoorActivatorType.Stepper; } }

	public override string Identifier { get { return "Stepper"; } }

	protected override void Awake()
	{
		base.Awake();
		glow = GetComponent<IFadeableAlpha>();
	}

	protected override void SwitchOn()
	{
		if (glow != null)
		{
			glow.FadeIn();
		}

		base.SwitchOn();
	}

	protected override void SwitchOff()
	{
		if (glow != null)
		{
			glow.FadeOut();
		}

		base.SwitchOff();
	}

	public override void Reset()
	{
		base.Reset();

		if (glow != null)
		{
			glow.FadeOut();
		}
	}
}
