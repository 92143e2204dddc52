/*
 * Timed skill that, once Activate enables it, keeps the object undetectable and silent for
 * duration seconds, except while moving when detectableWhileMoving or makeNoiseWhileMoving allow
 * it. The Timer ends the effect by disabling the component. OnDisable then restores detection and
 * noise and hides the marker's second indicator that Charge shows.
 */
using UnityEngine;

public class InvicibleMinion : BaseBehaviour, ISkill
{
	private IMoveAgent iMoveAgent;
	private INoise iNoise;
	private ICoolDown iCoolDown;
	private AudioMinion audioMinion;
	private IDetectable iDetectable;
	public ParticleSystem parSystem;
	private MarkerNinja markerNinja;
	private bool isCharging;
	public bool detectableWhileMoving;
	public bool makeNoiseWhileMoving;
	public float duration;
	public float coolDownTime;
	private Timer timer = new Timer();
	
	public bool IsCharging { get { return isCharging; } }
	
	void Awake()
	{
		iMoveAgent = GetComponent<IMoveAgent>();
		iNoise = GetComponent<INoise>();
		iCoolDown = GetComponent<ICoolDown>();
		audioMinion = GetComponent<AudioMinion>();
		iDetectable = GetComponentInChildren<IDetectable>();
		markerNinja = GetComponentInChildren<MarkerNinja>();
	}
	
	void OnEnable()
	{
		isCharging = false;
		iCoolDown.CoolDownTime = coolDownTime;
		iCoolDown.Enabled = true;
		
		// Clear, a tiny Simulate and Play restart the effect from empty on each activation.
		parSystem.Clear(true);
		parSystem.Simulate(0.0001f, true, true);
		parSystem.Play(true);
		EnableGhost();
		
		// Initializing on each enable restarts the countdown for a full duration.
		timer.Initialize(duration, OnTimerComplete);
		iNoise.Enabled = makeNoiseWhileMoving;
	}
	
	void Update()
	{
		SetDetection(iMoveAgent.IsMoving() && detectableWhileMoving);
		iNoise.Enabled = iMoveAgent.IsMoving() && makeNoiseWhileMoving;
		
		timer.Update(Time.deltaTime);
	}
	
	void OnDisable()
	{
		if(gameObject.activeInHierarchy)
		{
			markerNinja.HideSecond();
			SetDetection(true);
			iNoise.Enabled = true;
		}
	}
	
	void OnTimerComplete()
	{
		Disable();
		DisableGhost();
	}
	
	void SetDetection(bool value)
	{
		iDetectable.IsDetectable = value;
	}
	
	void EnableGhost()
	{
	}
	
	void DisableGhost()
	{
	}
	
	
	public void Charge()
	{
		isCharging = true;
		markerNinja.ShowSecond();
	}
	
	public void Activate()
	{
		// Detection is turned off only on the call that switches the skill on. From then on,
		// Update sets it every frame.
		if(!enabled) SetDetection(false);
		enabled = true;
	}
	
	public void Disable()
	{
		enabled = false;
	}
}
