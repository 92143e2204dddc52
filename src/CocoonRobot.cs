/*
 * Runs a timed stun. Calling Stun enables the component, which halts spotting, patrol, detection,
 * aiming and noticing, plays the stun sound and particles, and sets the cocooning animator flag.
 * Update counts down duration while keeping the scan stopped and the laser at its base colour. It
 * then plays the off-stun sound, clears the flag, and waits until the animator has settled outside
 * OffCocoon before disabling itself. On disable, patrol, detection and scanning resume only if the
 * robot is still activatable; aiming comes back either way.
 */
using UnityEngine;

public class CocoonRobot : MonoBehaviour, IStun, IDebugable
{
	PatrolRobot patrolRobot;
	DetectionRobot detectionRobot;
	SpotRobot spotRobot;
	AudioRobot audioRobot;
	IScan iScan;
	IActivatable iActivatable;
	ILaserColor iLaserColor;
	NoticeRobot noticeRobot;

	LookAtWaypointsHeadRobot lookAtWaypointsHeadRobot;
	LookAtWaypointsFeetRobot lookAtWaypointsFeetRobot;

	public bool isDebugable;
	/// <summary>
	/// The robot counts as stunned for exactly as long as this component is enabled.
	/// </summary>
	public bool IsStunned { get { return enabled; } }
	public bool IsDebugable { get{ return isDebugable; } }
	public string Identifier { get{ return "CocoonRobot"; } }

	
	public Animator animator;
	public Aimable aimable;

	public float duration;
	float counter;

	public ParticleSystem cocoonParticles;
	public LookAtMainCamera lookAtMainCamera;

	void Awake()
	{
		patrolRobot = GetComponent<PatrolRobot>();
		detectionRobot = GetComponent<DetectionRobot>();
		spotRobot = GetComponent<SpotRobot>();
		audioRobot = GetComponentInChildren<AudioRobot>();
		iActivatable = GetComponent<IActivatable>();
		lookAtWaypointsHeadRobot = GetComponent<LookAtWaypointsHeadRobot>();
		lookAtWaypointsFeetRobot = GetComponent<LookAtWaypointsFeetRobot>();
		iLaserColor = GetComponent<ILaserColor>();
		iScan = GetComponent<IScan>();
		noticeRobot = GetComponent<NoticeRobot>();

	
	}
	
	void OnEnable()
	{
		spotRobot.enabled = false;
		audioRobot.PlayOnStun();
		iScan.StopScan();
	
		iLaserColor.SetRGB(iLaserColor.BaseColor);
		cocoonParticles.Play();

		if(lookAtMainCamera != null)
		{
			lookAtMainCamera.InstantLookAt();
		}
	

		// For example, with duration 2 at 60 frames per second, state 0 lasts about 120 frames.
		counter = duration;
		state = 0;
		patrolRobot.enabled = false;
		detectionRobot.enabled = false;
		aimable.enabled = false;
		noticeRobot.enabled = false;
		animator.SetBool(AnimatorHash.IsCocooning, true);
	}

	int state;
	void Update()
	{

		switch(state)
		{
		
		case 0:
			counter -= Time.deltaTime;
			// Scan and laser colour are forced again every frame, because other components could
			// change them while the countdown runs.
			iScan.StopScan();
			iLaserColor.SetRGB(iLaserColor.BaseColor);
			
			if(counter <= 0)
			{
				state++;
				audioRobot.PlayOffStun();
				animator.SetBool(AnimatorHash.IsCocooning, false);
			}
			break;
		// States 1 and 2 each let one frame pass, so the animator has time to begin its exit
		// transition before state 3 checks it.
		case 1:
			state++;
			break;
		case 2:
			state++;
			break;
		case 3:
			// The stun ends only once no transition is running and the current state is no longer
			// OffCocoon, meaning the exit animation has finished.
			if(!animator.IsInTransition(AnimatorSetup.LAYER_DEFAULT) && animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT).shortNameHash != AnimatorHash.OffCocoon)
			{
				animator.SetBool(AnimatorHash.IsCocooning, false);
				enabled = false;
			}
			break;

		}

	}


	void OnDisable()
	{
		// An inactive robot gets none of its patrol, detection or scanning back.
		if(iActivatable.Enabled)
		{
			patrolRobot.SafeEnable();
			detectionRobot.SafeEnable();
			if(animator.IsHealthy())
			{
				animator.SetBool(AnimatorHash.IsCocooning, false);
			}

			if(iScan != null)
			{
				iScan.StartScan();
			}
		}
		else
		{
			StopAllCoroutines();
			if(animator.IsHealthy())
			{
				animator.SetBool(AnimatorHash.IsCocooning, false);
			}
		}
		aimable.SafeEnable();
	}

	/// <summary>
	/// If the component is already enabled, setting enabled again does not rerun OnEnable, so a
	/// stun during a stun leaves the countdown as it is.
	/// </summary>
	public void Stun()
	{
		enabled = true;
	}
}
