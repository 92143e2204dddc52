/*
 * Runs a shuriken throw as a per-frame state machine. Charge sets isCharging and enables the
 * component, and OnEnable slows time, lowers the music pitch, caps speed, shows the aim and marker
 * and overrides rotation. Update holds in Charging until Activate clears isCharging. It then
 * captures the aimed target, restores normal time, waits for the windup animation to settle, fires
 * a pooled shuriken with the cooldown, waits one frame and calls Disable. OnDisable, through the
 * managers that still exist, reverses what OnEnable set up.
 */
using UnityEngine;
using System.Collections;

public class ShurikenMinionLEGACY : MonoBehaviour, ISkill {

	#region Component references
	
	private ILimitableSpeed iLimitableSpeed;
	private AimShuriken aimShuriken;
	private Animator animator;
	private ICoolDown iCoolDown;
    private AudioMinion audioMinion;
	private IOverrideableRotationProperties iOverrideableRotationProperties;
    private MarkerNinja markerNinja;
	
	#endregion
	
	#region Private fields
	/// <summary>
	/// True from Charge until Activate; while it is true the state machine stays in state 0.
	/// </summary>
	private bool isCharging;
	private bool isFiring;
	/// <summary>
	/// Captured when charging ends, so later aim changes do not retarget the throw; null selects
	/// the untargeted Fire overload.
	/// </summary>
	private Transform firingTarget;
	
	#endregion
	
	#region Public properties
	
	#region Time properties
	
	[Header("Time properties")]
	public float timeScale;
	public float fadeInTime;
	public bool instantTimeSwitch;
	
	#endregion
	
	#region Behavoiral properties
	
	[Header("Behavioral Properties")]
	public RotationPropertiesNinja overrideRotationProperties;
	/// <summary>
	/// Speed cap while the skill is active; OnDisable puts it back to 1.
	/// </summary>
	public float normalizedSpeedLimit;
	public Transform startShuriken;
	public float coolDownTime;
    /// <summary>
    /// Current step of the Update state machine, 0 to 5; OnEnable resets it to 0 and each step
    /// increments it.
    /// </summary>
    [SerializeField, ShowOnly]private int state;
	#endregion
	
	#endregion
	
	#region Interface properties
	
	public bool IsCharging
	{
		get
		{
			return isCharging;
		}
	}
	
	#endregion
	
	#region Main methods
	
	/// <summary>
	/// The aim, animator and marker are looked up on children too; the speed, cooldown and rotation
	/// interfaces must be on this object.
	/// </summary>
	private void Awake()
	{
		aimShuriken = GetComponentInChildren<AimShuriken>();
		animator = GetComponentInChildren<Animator>();
		iLimitableSpeed = GetComponent<ILimitableSpeed>();
		iCoolDown = GetComponent<ICoolDown>();
        audioMinion = GetComponent<AudioMinion>();
		iOverrideableRotationProperties = GetComponent<IOverrideableRotationProperties>();
        markerNinja = GetComponentInChildren<MarkerNinja>();
	}

    private void OnEnable()
    {
        MusicManager.Instance.FadeDownPitch();
        JoystickManager.Instance.SetAimJoystickEnabledState(true);
        markerNinja.ShowSecond();
        iCoolDown.CoolDownTime = coolDownTime;
        iLimitableSpeed.NormalizedSpeedLimit = normalizedSpeedLimit;
        // Starts deactivated; InitiateAnimator later moves it to default, which leads into the
        // windup that WaitForAnimator waits for.
        animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateDeactivated);
	    aimShuriken.Show();
	    iOverrideableRotationProperties.EnableRotationOverride(overrideRotationProperties);
	    if(instantTimeSwitch)
	    {
	        TimeManager.Instance.SetTimeScaleRaw(timeScale);
	    }
	    else
	    {
	        TimeManager.Instance.SetTimeScale(timeScale, fadeInTime);
	    }
        state = 0;
    }

    /// <summary>
    /// One step per frame. States 1, 3 and 4 always advance, state 0 waits for Activate and state 2
    /// waits for the windup. If the windup settles at once, Activate in frame N leads to the throw
    /// in frame N+3 and Disable in frame N+5.
    /// </summary>
    private void Update()
    {
        switch (state)
        {
            case 0:
                Charging();
                break;
            case 1:
                InitiateAnimator();
                break;
            case 2:
                WaitForAnimator();
                break;
            case 3:
                FireAfterAnimator();
                break;
            case 4:
                WaitThisFrame();
                break;
            case 5:
                Disable();
                break;
            default:
                break;
        }
    }

    private void OnDisable()
    {
        // During a deactivation of the GameObject, activeInHierarchy is already false, so cleanup
        // runs only when the component alone is turned off.
        if (gameObject.activeInHierarchy)
        {
            // The managers are singletons that may be gone, so each is checked with Exists before
            // use.
            if (JoystickManager.Exists)
            {
                JoystickManager.Instance.SetAimJoystickEnabledState(false);
            }
            if (MusicManager.Exists)
            {
                MusicManager.Instance.FadeUpPitch();
            }
            // 1 lifts the speed cap set in OnEnable.
            iLimitableSpeed.NormalizedSpeedLimit = 1;
            if (animator.IsHealthy())
            {
                animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateDeactivated);
            }
            iOverrideableRotationProperties.DisableRotationOverride();

            if (aimShuriken != null)
            {
                aimShuriken.Hide();
            }
            if (markerNinja != null)
            {
                markerNinja.HideSecond();
            }
            isFiring = false;
            if(InputEventManager.Exists)
			{
				InputEventManager.Instance.OnCooldownComplete();
			}
		    if (TimeManager.Exists)
		    {
		        // Restores normal time even if the throw ended while still charging.
		        TimeManager.Instance.SetTimeScaleRaw(1);
            }
		}
    }
    #endregion

    #region States of shuriken

    /// <summary>
    /// When Activate has cleared isCharging, captures the aimed target, hides the aim, drops the
    /// rotation override and returns time to 1 before the windup starts.
    /// </summary>
    private void Charging()
    {
        if (!isCharging == true)
        {
            firingTarget = aimShuriken.target;
            aimShuriken.Hide();
            iOverrideableRotationProperties.DisableRotationOverride();
            if (TimeManager.Exists)
            {
                TimeManager.Instance.SetTimeScaleRaw(1);
            }
            state++;
        }
    }

    /// <summary>
    /// Moves the parameter from deactivated to default so the animator can enter the windup.
    /// </summary>
    private void InitiateAnimator()
    {
        isFiring = true;
        animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateDefault);
        state++;       
    }

    /// <summary>
    /// Advances only when the default layer is in the windup state and not blending, so the throw
    /// starts from a settled pose.
    /// </summary>
    private void WaitForAnimator()
    {
        if (animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT).shortNameHash
        == AnimatorHash.WindupShuriken && !animator.IsInTransition(AnimatorSetup.LAYER_DEFAULT))
        {
            state++;
        }
    }

    /// <summary>
    /// Starts the cooldown, switches the animator to firing and spawns the shuriken, all in the
    /// same frame.
    /// </summary>
    private void FireAfterAnimator()
    {
        iCoolDown.Enabled = true;
        animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateFiring);
        Fire();
        state++;
    }

    /// <summary>
    /// Puts one Update between the throw and Disable, so Disable runs two frames after Fire.
    /// </summary>
    private void WaitThisFrame()
    {
        state++;
    }

	/// <summary>
	/// Coroutine form of states 1 to 5. It sets default only if the parameter is still deactivated,
	/// polls each frame for a settled windup, fires, waits two frames, then calls Disable.
	/// </summary>
	private IEnumerator FireAfterAnimatorRoutine()
	{
	    isFiring = true;

        AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
	    if(animator.GetInteger(AnimatorHash.ShurikenState) == AnimatorHash.ShurikenStateDeactivated)
        {
            animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateDefault);
        }
	    while (true)
	    {
	        state = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
            if (state.shortNameHash == AnimatorHash.WindupShuriken 
            && !animator.IsInTransition(AnimatorSetup.LAYER_DEFAULT))
            {
                break;
            }
	        yield return null;
	    }
        iCoolDown.Enabled = true;
        animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateFiring);
		Fire();
		yield return null;
		yield return null;
        Disable();
	}

	/// <summary>
	/// Claims a pooled shuriken and throws it from startShuriken along the aim with its vertical
	/// part removed, for example (0.6, 0.3, 0.8) becomes (0.6, 0, 0.8). With a captured target it
	/// uses the overload that takes it.
	/// </summary>
	private void Fire()
	{
		var shuriken = Singleton<EffectsPool>.Instance.Claim<Shuriken>();
		Vector3 direction = aimShuriken.Direction;

        direction.y = 0;

        if (firingTarget != null)
        {
            shuriken.Fire(startShuriken.position, direction, firingTarget, null);
        }
        else
        {
            shuriken.Fire(startShuriken.position, direction, null);
        }
	}
	#endregion
	
	#region ISkill implementation
	
	/// <summary>
	/// isCharging is set before enabling, so the state machine that OnEnable restarts holds in
	/// Charging until Activate.
	/// </summary>
	public void Charge()
	{	
	    isCharging = true;
	    enabled = true;
	}
	
	/// <summary>
	/// Only releases the charge; Charging picks this up on its next Update.
	/// </summary>
	public void Activate()
	{
	    isCharging = false;
	    if(isFiring)
		{
			return;
		}
	}
	
	/// <summary>
	/// Turning the component off runs OnDisable, which reverses the aiming setup.
	/// </summary>
	public void Disable()
	{
        aimShuriken.Hide();
	    enabled = false;
	}
	
	#endregion
}
