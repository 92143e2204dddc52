/*
 * Skill that sets separate time scales for ninjas, guards and the environment, each faded over its
 * own time, and restores all three to 1 after a fixed duration. Activate enables the component;
 * OnEnable starts the cooldown and resets the timer. Update advances the timer with unscaled
 * delta, so the slowdown does not lengthen its own duration, and the timer callback disables the
 * component.
 */
using UnityEngine;

public class StopTimeMinion : BaseBehaviour, ISkill {

	#region Inheritance components
	
	private ICoolDown iCoolDown;
	
	#endregion
	#region Serialized fields

	[System.Serializable]
	public class TimeScaleModifier
	{
		public float timeScale;
		public float fadeTime;
	}
	public TimeScaleModifier environmentTime;
	public TimeScaleModifier minionTime;
	public TimeScaleModifier guardTime;

	public int id;
	public float duration;
	public float coolDownTime;
	
	#endregion
	
	#region Private fields
	
	private Timer timer = new Timer();
	private bool isCharging;
	
	#endregion
	#region Interface properties

	public int ID
    {
        get
        {
            return id;
        }
    }
	#endregion
	#region Main methods
	
	private void Awake()
	{
		// duration is copied into the timer once here, so later changes to the field have no
		// effect.
		timer.Initialize(duration, OnTimerComplete);
		iCoolDown = GetComponent<ICoolDown>();
	}

    private void OnEnable()
    {
	    // Charge only records the charge; the next enable clears it again.
	    isCharging = false;
        iCoolDown.CoolDownTime = coolDownTime;
        iCoolDown.Enabled = true;
        NinjaTime.SetTimeScale(minionTime.timeScale, minionTime.fadeTime);
        GuardTime.SetTimeScale(guardTime.timeScale, guardTime.fadeTime);
        EnvironmentTime.SetTimeScale(environmentTime.timeScale, environmentTime.fadeTime);
        timer.Reset();
	}

    private void Update()
    {
        timer.Update(Time.unscaledDeltaTime);
    }

    private void OnDisable()
    {
        NinjaTime.SetTimeScale(1);
        GuardTime.SetTimeScale(1);
        EnvironmentTime.SetTimeScale(1);
    }

	private void OnTimerComplete()
	{
		enabled = false;
	}
	
	#endregion
	#region ISkill implementation
	
	public bool IsCharging
	{
		get
		{
			return isCharging;
		}
	}
	
	public void Charge()
	{
	    isCharging = true;
    }
	
	public void Activate()
	{
	    enabled = true;
    }
	
	public void Disable()
	{
	    enabled = false;
    }
	
	#endregion
}
