/*
 * Runs a shuriken skill in three calls. Charge sets up aiming and sets the animator parameter to
 * default: slowed time, lowered music pitch, speed cap, rotation override, aim and marker.
 * Activate switches the parameter to firing and enables the component, and enabling throws at
 * once. The throw captures the aimed target, tears down the aiming setup, triggers the animation,
 * fires a pooled shuriken, plays the skill sound and starts the cooldown. Update keeps the
 * component on only while the throw animation plays on the default or effect layer. Disable then
 * marks the animator deactivated or cancelled and tears down again.
 */
using UnityEngine;

public class ShurikenNinja : MonoBehaviour, ISkill {
	
	#region Component references
	
	private ILimitableSpeed iLimitableSpeed;
	private AimShuriken aimShuriken;
	private Animator animator;
	private ICoolDown iCoolDown;
	private IOverrideableRotationProperties iOverrideableRotationProperties;
    private MarkerNinja markerNinja;
    private IIdentificable iIdentificable;
	
	#endregion
	/// <summary>
	/// True from a successful Charge until Decommission.
	/// </summary>
	private bool isCharging;
	private bool isFiring;
	/// <summary>
	/// Captured at throw time; null selects the Fire overload without a target.
	/// </summary>
	private Transform firingTarget;
	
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
	public float normalizedSpeedLimit;
	public Transform startShuriken;
	public float coolDownTime;
    [SerializeField, ShowOnly] private int state;
	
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
	
	private void Awake()
	{
		aimShuriken = GetComponentInChildren<AimShuriken>();
		animator = GetComponentInChildren<Animator>();
		iLimitableSpeed = GetComponent<ILimitableSpeed>();
		iCoolDown = GetComponent<ICoolDown>();
		iOverrideableRotationProperties = GetComponent<IOverrideableRotationProperties>();
        markerNinja = GetComponentInChildren<MarkerNinja>();
        iIdentificable = GetComponent<IIdentificable>();
	}

    /// <summary>
    /// Within this class only Activate enables the component, so each such enable throws exactly
    /// once.
    /// </summary>
    private void OnEnable()
    {
        Fire();
    }

    /// <summary>
    /// Ends the skill once neither layer plays the throw animation. Because the component is still
    /// enabled, Disable marks the parameter deactivated.
    /// </summary>
    private void Update()
    {
        if (!animator.IsCurrentAnimation(AnimatorHash.ThrowShuriken, AnimatorSetup.LAYER_DEFAULT) &&
            !animator.IsCurrentAnimation(AnimatorHash.ThrowShuriken, AnimatorSetup.LAYER_EFFECT))
        {
            Disable();
        }
    }

    private void OnDisable()
    {

    }
		
	#endregion
		
		#region States of shuriken
		
		/// <summary>
		/// Waits for isCharging to go false, then hides the aim, drops the rotation override,
		/// restores time 1 and advances state.
		/// </summary>
		private void Charging()
		{
			if(isCharging == false)
			{
			    aimShuriken.Hide();
			    iOverrideableRotationProperties.DisableRotationOverride();
				if(TimeManager.Exists)
				{
					TimeManager.Instance.SetTimeScaleRaw(1);
				}
				state++;
			}
		}
		
		/// <summary>
		/// Undoes Charge's setup and clears isCharging. Fire calls it at the throw and Disable
		/// calls it again, so it can run twice for one throw.
		/// </summary>
		private void Decommission()
		{
			if(aimShuriken != null)
			{
				aimShuriken.Hide();
			}
			if(markerNinja != null)
			{
			    markerNinja.HideSecond();
			}
			if(JoystickManager.Exists)
			{
				JoystickManager.Instance.SetAimJoystickEnabledState(false);
			}
			if(MusicManager.Exists)
			{
				MusicManager.Instance.FadeUpPitch();
			}
			TimeManager.Instance.SetTimeScaleRaw(1);
			iOverrideableRotationProperties.DisableRotationOverride();
			iLimitableSpeed.NormalizedSpeedLimit = 1;
			
			isCharging = false;
		}
		
	    /// <summary>
	    /// The target is read before Decommission, and this transform is passed as the shuriken's
	    /// last argument.
	    /// </summary>
	    private void Fire()
	    {
	        firingTarget = aimShuriken.target;
            Decommission();
            animator.SetTrigger(AnimatorHash.ShurikenHead);

            Shuriken shuriken = Singleton<EffectsPool>.Instance.Claim<Shuriken>();
            Vector3 direction = aimShuriken.Direction;

            // Keeps only the horizontal part, for example (0.6, 0.3, 0.8) becomes (0.6, 0, 0.8).
            direction.y = 0;

            if (firingTarget != null)
            {
                shuriken.Fire(startShuriken.position, direction, firingTarget, transform);
            }
            else
            {
                shuriken.Fire(startShuriken.position, direction, transform);
            }

            // Plays the skill sound chosen by this ninja's ID.
            Singleton<UIAudioManager>.Instance.PlaySkillNinja(iIdentificable.ID);
        
            // Cooldown length is set again just before starting it, so the value used is
            // coolDownTime at throw time.
            iCoolDown.CoolDownTime = coolDownTime;
            iCoolDown.Enabled = true;
        }
		#endregion
		
		#region ISkill implementation
		
		/// <summary>
		/// Ignored while a throw runs (enabled) or while ShurikenState is already at or above
		/// ShurikenStateDefault, so a repeated Charge does not stack the setup.
		/// </summary>
		public void Charge()
		{
		    if (enabled 
            || animator.GetInteger(AnimatorHash.ShurikenState) >= AnimatorHash.ShurikenStateDefault)
		    {
		        return;
		    }
			JoystickManager.Instance.SetAimJoystickEnabledState(true);
		    markerNinja.ShowSecond();
            iCoolDown.CoolDownTime = coolDownTime;
            iLimitableSpeed.NormalizedSpeedLimit = normalizedSpeedLimit;
            // Activate requires exactly this value, so it only works after a Charge.
            animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateDefault);
            aimShuriken.Show();
            iOverrideableRotationProperties.EnableRotationOverride(overrideRotationProperties);
            // true applies timeScale at once; false fades to it over fadeInTime.
            if (instantTimeSwitch)
            {
                TimeManager.Instance.SetTimeScaleRaw(timeScale);
            }
            else
            {
                TimeManager.Instance.SetTimeScale(timeScale, fadeInTime);
            }
			MusicManager.Instance.FadeDownPitch();
			isCharging = true;
		}
		
		/// <summary>
		/// Fires only straight after a Charge: the component must be off and the parameter exactly
		/// default. Enabling runs OnEnable, which throws.
		/// </summary>
		public void Activate()
		{
		    if (enabled
            || animator.GetInteger(AnimatorHash.ShurikenState) != AnimatorHash.ShurikenStateDefault)
		    {
                return;
		    }
            animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateFiring);
		    enabled = true;
        }
		
		/// <summary>
		/// Does nothing while the object is inactive in the hierarchy. enabled separates a throw
		/// that ran (deactivated) from a charge dropped before Activate (cancelled). The head
		/// trigger is reset so a pending one cannot fire later.
		/// </summary>
		public void Disable()
		{
            if (gameObject.activeInHierarchy)
            {
                if (animator.IsHealthy())
                {
                    if (enabled)
                    {
                        animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateDeactivated);
                    }
                    else
                    {
                        animator.SetInteger(AnimatorHash.ShurikenState, AnimatorHash.ShurikenStateCancelled);
                    }                   
                    animator.ResetTrigger(AnimatorHash.ShurikenHead);                    
                }
                enabled = false;
                Decommission();
            }			
		}
		#endregion
	}
