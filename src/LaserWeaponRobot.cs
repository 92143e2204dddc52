/*
 * A one-shot laser weapon that fires each time the component is enabled. Fire enables it. OnEnable
 * then aims the beam, claims a core effect and an explosion effect from the effects pool, and
 * starts the screen particles. Update moves through two timed phases: it fires for duration
 * seconds, then plays a sound and takes down the visuals. After coolDown more seconds it disables
 * itself, and OnDisable takes down the visuals again.
 */
using UnityEngine;

public class LaserWeaponRobot : MonoBehaviour, IWeapon, IWeaponRange, ICanWeaponSeeTarget
{
	private Transform tf;
	private ILookAtTransform iLookAtTransform;
	private Transform startLaser;
	public Animator animator;
	public float range;
	public float duration;
	public LayerMask blockingMask;
	private float counter;
	private IIdentificable iIdentificable;
	private AudioRobot audioRobot;
	private LaserCoreGuardEffect laserCoreEffect;
	private LaserExplosionRobot laserExplosionRobot;
	public ParticleSystem screenParticleSystem;
	public float coolDown = 0.5f;
	private float coolDownCounter;
	/// <summary>
	/// 0 means the beam is firing and 1 means cooldown. Both phases are reset on every enable.
	/// </summary>
	private int state;
	/// <summary>
	/// The firing state simply follows enabled. There is no separate charge phase, so IsCharging is
	/// always false.
	/// </summary>
	public bool IsChargingOrFiring
	{
		get
		{
			return enabled;
		}
	}
	public bool IsCharging
	{
		get
		{
			return false;
		}
	}
	public bool IsFiring
	{
		get
		{
			return enabled;
		}
	}
	public float Range
	{
		get
		{
			return range;
		}
	}
	public LayerMask BlockingMask
	{
		get
		{
			return blockingMask;
		}
	}
	
	void Awake ()
	{
		tf = transform;
		// The beam starts at the screen particle system's transform, so that system must be
		// assigned before Awake.
		startLaser = screenParticleSystem.transform;
		iLookAtTransform = GetComponent<ILookAtTransform>();
		iIdentificable = GetComponent<IIdentificable>();
		audioRobot = GetComponentInChildren<AudioRobot>();
	}
	
	void OnEnable ()
	{
		// Initialize reads iLookAtTransform.target, which must already be set when the weapon is
		// enabled.
		Initialize();
		counter = 0f;
		coolDownCounter = 0f;
		state = 0;
	}
	
	void Update ()
	{
		switch (state)
		{
			case 0:
			counter += Time.deltaTime;
			// Example: with duration 1 and coolDown 0.5, the visuals go off after about 1 second,
			// and the component disables itself about 0.5 seconds later.
			if (counter >= duration)
			{
				if (audioRobot != null)
				{
					audioRobot.PlayNoticeScanStep();
				}
				DecommisionVisuals();
				state = 1;
			}
			break;
			
			case 1:
			coolDownCounter += Time.deltaTime;
			if (coolDownCounter >= coolDown)
			{
				// Disabling runs OnDisable. The core effect is already null by then, so only the
				// animator flag and the particle stop repeat.
				enabled = false;
			}
			break;
		}
	}
	
	void OnDisable ()
	{
		DecommisionVisuals();
	}
	
	private void DecommisionVisuals ()
	{
		if (laserCoreEffect != null)
		{
			laserCoreEffect.enabled = false;
			// Given back to the pool, the core may be another weapon's by the time OnDisable runs.
			laserCoreEffect = null;
		}
		if (animator.IsHealthy())
		{
			animator.SetBool(AnimatorHash.Shoot, false);
		}
		if (screenParticleSystem != null)
		{
			screenParticleSystem.Stop();
		}
	}
	
	private void Initialize ()
	{
		Ray ray = new Ray(startLaser.position, (iLookAtTransform.target.position - startLaser.position).normalized);
		RaycastHit hitInfo;
		Vector3 endPosition;
		// Aims straight at the target. If something blocking is hit, the beam ends at that point
		// when the muzzle's forward meets a blocker within range too.
		if (Physics.Raycast(ray, out hitInfo, range, blockingMask))
		{
			Ray groundRay = new Ray(startLaser.position, startLaser.forward);
			RaycastHit groundHitInfo;
			if (Physics.Raycast(groundRay, out groundHitInfo, range, blockingMask))
			{
				endPosition = hitInfo.point;
			}
			else
			{
				// The beam follows the muzzle's forward axis for the horizontal distance to the
				// target, clamped between 1 and range. Example: with range 15, a target 20 away
				// gives 15, and one 0.5 away gives 1.
				float distance = startLaser.position.DistanceXZ(iLookAtTransform.target.position);
				distance = Mathf.Clamp(distance, 1f, range);
				endPosition = startLaser.position + startLaser.forward * distance;
			}
		}
		else
		{
			float distance = startLaser.position.DistanceXZ(iLookAtTransform.target.position);
			distance = Mathf.Clamp(distance, 1f, range);
			endPosition = startLaser.position + startLaser.forward * distance;
		}
		
		
		// Only the core effect is kept and later turned off in DecommisionVisuals. The explosion
		// is enabled once, with its end point, this transform and the owner id.
		laserCoreEffect = Singleton<EffectsPool>.Instance.Claim<LaserCoreGuardEffect>();
		laserExplosionRobot = Singleton<EffectsPool>.Instance.Claim<LaserExplosionRobot>();
		laserCoreEffect.Initialize(new Target(startLaser), new Target(endPosition));
		laserExplosionRobot.Initialize(new Target(endPosition), tf, iIdentificable);
		laserCoreEffect.enabled = true;
		laserExplosionRobot.enabled = true;
		
		if (screenParticleSystem != null)
		{
			screenParticleSystem.Play();
		}
	}
	
	public void Charge ()
	{
	}
	
	public void Fire ()
	{
		// Enabling an already enabled component does not run OnEnable again, so calling Fire
		// during a shot or its cooldown does nothing.
		enabled = true;
	}
	
	public bool CanWeaponSeeTarget (Vector3 target)
	{
		// True when nothing on blockingMask lies between the muzzle and the point.
		return !Physics.Linecast(startLaser.position, target, blockingMask);
	}
}
