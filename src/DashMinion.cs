/*
 * Implements a charge-then-dash skill. Charge slows time, shows aiming markers and starts a
 * coroutine that grows the dash range and then oscillates it, using travelDistance through
 * Mathm.DeNormalize. Activate enables the component, and OnEnable restores time and fixes the end
 * point with a forward raycast. It then spawns a trail effect, enables the dash followers and
 * starts DashRoutine. DashRoutine moves the controller an equal step each frame for a frame count
 * derived from maxDuration and the target frame rate, then disables itself. Disabling restores
 * movement, rotation, speed limit, time scale and layers, and releases the followers after a
 * real-time delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DashMinion : BaseBehaviour, IDash, ISkill
{
	#region References

	[Header("References")]
	public Transform effectPosition;

	private IControllable iControllable;
	private IMoveAgent iMoveAgent;
	private ICoolDown iCoolDown;
	private Transform tf;
	private CharacterController cc;
	private IKillable iKillable;
	private TrailMinion trailMinion;
	private VisualMinion2 visualMinion;
	private DashTargetingNinja dashTargetingNinja;
	private MarkerNinja markerNinja;
	private ILimitableSpeed iLimitableSpeed;
	private IOverrideableRotationProperties iOverrideableRotationProperties;
	private IGroupLayerChanger iGroupLayerChanger;
	/// <summary>
	/// OnEnable replaces this list with the manager's current follower IDs; the same list decides
	/// which followers are enabled for the dash and later disabled.
	/// </summary>
	private List<int> followerIDs = new List<int>(2);
	private IIdentificable iIdentificable;

	#endregion

	#region Properties

	[Header("Time properties")]
	public float timeScale;
	public float fadeTime;
	public bool instantTimeSwitch = false;

	#endregion

	#region Charge

	[Header("Charge properties")]
	public InterpolationType chargeInterpolationType;
	public float chargeTime;					// Entering charge state
	public float pingPongDelay;
	public float pingPongSpeed;
	public InterpolationType pingPongInterpolationType;
	private Vector3 startPosition;				// Position at the time call to DashRoutine()
	private Vector3 endPosition;					// Position that this minion should reach at the end of the dash
	private IEnumerator chargeDashIEnumerator;
	public RotationPropertiesNinja overrideRotationProperties;
	[Header("Dash properties")]
	public float coolDownTime;
	public MinMax travelDistance;

	/// <summary>
	/// speedPerFrame, distance and frameCount are recomputed together in CalculateInitials at the
	/// start of every dash.
	/// </summary>
	private float speedPerFrame;
	private float distance;
	private float currentTravelDistance;

	public bool IsCharging {
		get
		{
			return isCharging;
		}
	}

	private bool isCharging;

	#endregion

	#region Dash

	public float maxDuration;
	public LayerMask dashMask;
	public float raycastGroundOffset;
	public float followerSpeedResetTime;
	public float normalizedSpeedLimit;

	private int frameCount;

	#endregion

	#region Visual properties

	[Header("Visual properties")]
	public ParticleSystem chargeParticleSystem;

	#endregion

	#region Mono behaviour

	void Awake()
	{
		iControllable = GetComponent<IControllable>();
		iMoveAgent = GetComponent<IMoveAgent>();
		iCoolDown = GetComponent<ICoolDown>();
		cc = GetComponent<CharacterController>();
		tf = transform;
		trailMinion = GetComponent<TrailMinion>();
		visualMinion = GetComponent<VisualMinion2>();
		dashTargetingNinja = GetComponentInChildren<DashTargetingNinja>();
		iOverrideableRotationProperties = GetComponent<IOverrideableRotationProperties>();
		markerNinja = GetComponentInChildren<MarkerNinja>();
		iLimitableSpeed = GetComponent<ILimitableSpeed>();
		iGroupLayerChanger = GetComponent<IGroupLayerChanger>();
		iIdentificable = GetComponent<IIdentificable>();
		iKillable = GetComponent<IKillable>();
		// The range stays at its minimum until a charge raises it.
		currentTravelDistance = travelDistance.min;
	}

	void OnEnable()
	{
		isCharging = false;
		Singleton<JoystickManager>.Instance.SetAimJoystickEnabledState(false);
		chargeParticleSystem.Stop();
		iCoolDown.CoolDownTime = coolDownTime;
		iCoolDown.Enabled = true;
		followerIDs = Singleton<MinionManager>.Instance.GetFollowerIDs();
		// Time returns to normal before the dash moves, which undoes the slow-down applied in
		// Charge.
		Singleton<TimeManager>.Instance.SetTimeScaleRaw(1.0f);
		// This must run before the effect is placed, because it sets endPosition from the range
		// reached while charging.
		CalculateInitials();
		TrailDash effect = Singleton<EffectsPool>.Instance.Claim<TrailDash>();
		// The effect is offset from endPosition by the same vector that separates effectPosition
		// from this object, so it appears where effectPosition will be after the dash.
		effect.SetPosition(endPosition - (tf.position - effectPosition.position));
		effect.SetLookDirection(-tf.forward);
		effect.enabled = true;
		iMoveAgent.Disable();
		// Layers switch only when canPlummet is false, and the same test guards the restore in
		// OnDisableHelperFunction.
		if (!Singleton<DataManager>.Instance.inGamePlayerData.canPlummet)
			iGroupLayerChanger.ApplyPlayerLayer();
		EnableDashFollowers();
		cc.enabled = true;
		Singleton<UIAudioManager>.Instance.PlaySkillNinja(iIdentificable.ID);
		dashTargetingNinja.enabled = false;
		// Stopping the charge loop freezes currentTravelDistance now that the end point is fixed.
		StopCoroutine(chargeDashIEnumerator);
		StartCoroutine(DashRoutine());
	}

	void OnDisable()
	{
		OnDisableHelperFunction();
	}

	#endregion

	#region Co-routines

	private IEnumerator ChargeDashRoutine()
	{
		dashTargetingNinja.enabled = true;
		chargeParticleSystem.Play();
		float cnt = 0.0f;
		float interpolatedValue = 0.0f;
		while (cnt < chargeTime)
		{
			// Unscaled time keeps the charge rate unaffected by the slowed time scale set in
			// Charge.
			cnt += Time.unscaledDeltaTime;
			// For example, halfway through chargeTime the progress passed in is 0.5.
			interpolatedValue = Mathm.Interpolate(0, 1, cnt / chargeTime, chargeInterpolationType);
			currentTravelDistance = Mathm.DeNormalize(interpolatedValue, travelDistance);
			yield return null;
		}
		yield return Yielders.GetRealTime(pingPongDelay);
		// PingPong(1, 1) is 1, so the oscillation starts at the top of its 0 to 1 span and moves
		// downward first.
		float val = 0.0f, unscaledTime = 1.0f;
		while (true)
		{
			val = Mathf.PingPong(unscaledTime += Time.unscaledDeltaTime * pingPongSpeed, 1.0f);
			interpolatedValue = Mathm.Interpolate(0, 1, val, pingPongInterpolationType);
			currentTravelDistance = Mathm.DeNormalize(interpolatedValue, travelDistance);
			yield return null;
		}
	}

	private IEnumerator DashRoutine()
	{
		Singleton<MusicManager>.Instance.FadeUpPitch();
		yield return null;
		// Each frame moves speedPerFrame along the current forward, and frameCount steps add up to
		// the computed distance.
		for (int i = 0; i < frameCount; i++)
		{
			cc.Move(tf.forward * speedPerFrame);
			yield return null;
		}
		// Disabling here runs OnDisable, which restores the normal state.
		enabled = false;
	}

	private IEnumerator DisableFollowersAfterSeconds(float waitForSeconds)
	{
		yield return Yielders.GetRealTime(waitForSeconds);
		DisableDashFollowers();
	}

	#endregion

	#region Utility functions

	private void OnDisableHelperFunction()
	{
		// Cleanup is skipped while the object is inactive in the hierarchy, because a coroutine
		// cannot be started there.
		if (gameObject.activeInHierarchy)
		{
			StopAllCoroutines();
			markerNinja.HideSecond();
			currentTravelDistance = travelDistance.min;
			dashTargetingNinja.enabled = false;
			// Movement is handed back only while the minion is still activated and its killable
			// component is not enabled.
			if (iControllable.IsActivated && !iKillable.Enabled)
				iMoveAgent.Enable();
			iOverrideableRotationProperties.DisableRotationOverride();
			// Followers keep dashing for followerSpeedResetTime seconds of real time, and because
			// this coroutine starts after StopAllCoroutines, it is not cancelled by it.
			StartCoroutine(DisableFollowersAfterSeconds(followerSpeedResetTime));
			chargeParticleSystem.Stop();
			iLimitableSpeed.NormalizedSpeedLimit = 1.0f;

			if (!Singleton<DataManager>.Instance.inGamePlayerData.canPlummet)
				iGroupLayerChanger.ApplyFollowerLayer();

			// The Exists checks let the cleanup proceed when these singletons are absent.
			if (Singleton<TimeManager>.Exists)
				Singleton<TimeManager>.Instance.SetTimeScaleRaw(1.0f);
			if (Singleton<MusicManager>.Exists)
				Singleton<MusicManager>.Instance.FadeUpPitch();
		}
	}

	private void CalculateInitials()
	{
		startPosition = tf.position;
		endPosition = GetDashPosition();

		// The distance is measured in the XZ plane, so the raycastGroundOffset height included in
		// endPosition does not add to it.
		distance = Vector3Extensions.DistanceXZ(endPosition, startPosition);
		// For example, a maxDuration of 0.25 s at a target of 60 fps gives 15 frames, so a 6 unit
		// dash moves 0.4 per frame.
		frameCount = Mathf.CeilToInt(maxDuration * Application.targetFrameRate);
		speedPerFrame = distance / frameCount;
	}

	private void EnableDashFollowers()
	{
		int id = -1;
		for (int i = 0; i < followerIDs.Count; i++)
		{
			id = followerIDs[i];
			Singleton<NinjaCache>.Instance.GetDashFollowerNinja(id).enabled = true;
		}
	}

	private void DisableDashFollowers()
	{
		int id = -1;
		for (int i = 0; i < followerIDs.Count; i++)
		{
			id = followerIDs[i];
			Singleton<NinjaCache>.Instance.GetDashFollowerNinja(id).enabled = false;
		}
	}

	#endregion

	#region Accessor properties

	public Vector3 GetDashPosition()
	{
		Vector3 dashPosition;
		// The ray is cast forward from raycastGroundOffset above the object and reaches no farther
		// than the current charged range.
		Ray ray = new Ray(tf.position + Vector3.up * raycastGroundOffset, tf.forward);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray,out hitInfo, currentTravelDistance, dashMask))
		{
			// The end point stops one controller radius short of the hit, e.g. a hit 5 units ahead
			// with a radius of 0.5 ends 4.5 ahead.
			dashPosition = hitInfo.point - tf.forward * cc.radius * 1.0f;
		}
		else
		{
			// With no hit, the end point is the full range ahead, still pulled back by the radius
			// and raised by the offset.
			dashPosition = tf.position + Vector3.up * raycastGroundOffset + tf.forward* currentTravelDistance - tf.forward * cc.radius * 1.0f;
		}

		return dashPosition;
	}


	#endregion

	#region IDash implementation
	public void Charge()
	{
		isCharging = true;
		iOverrideableRotationProperties.EnableRotationOverride(overrideRotationProperties);
		Singleton<JoystickManager>.Instance.SetAimJoystickEnabledState(true);
		Singleton<MusicManager>.Instance.FadeDownPitch();
		// instantTimeSwitch chooses between an immediate scale change and a fade across fadeTime.
		if (instantTimeSwitch)
			Singleton<TimeManager>.Instance.SetTimeScaleRaw(timeScale);
		else
			Singleton<TimeManager>.Instance.SetTimeScale(timeScale, fadeTime);
		iLimitableSpeed.NormalizedSpeedLimit = normalizedSpeedLimit;
		markerNinja.ShowSecond();
		// The enumerator is kept so OnEnable can stop this particular coroutine when the dash
		// starts.
		chargeDashIEnumerator = ChargeDashRoutine();
		StartCoroutine(chargeDashIEnumerator);
	}

	public void Activate()
	{
		iOverrideableRotationProperties.DisableRotationOverride();
		// Enabling the component runs OnEnable, which launches the dash.
		enabled = true;
	}

	#endregion

	#region ISkill implementation

	public void Disable()
	{
		enabled = false;
		chargeParticleSystem.Stop();
		dashTargetingNinja.enabled = false;
		// The direct call also covers the charging phase, when the component is still disabled and
		// OnDisable does not fire.
		OnDisableHelperFunction();
	}

	#endregion
}
