/*
 * Runs a pacify skill as a three-step state kept in the animator's PacifyState integer. Charge
 * moves it from a negative value to 0, Activate enables the component only from 0, and enabling
 * sets 1 and fires the effect. While enabled, Update waits until the shuriken throw animation on
 * layers 0 and 1 and the particles have all finished, then Disable sets the state back to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class PacifyNinja : MonoBehaviour, ISkill {

	//Reference
	ICoolDown iCoolDown;
	IStunReference iStunReference;
	Animator animator;
	AudioMinion audioMinion;
	IIdentificable iIdentificable;

	[SerializeField]
	List<GameObject> guards;

	//Skill
	public ParticleSystem pacifyParticles;
	public float cooldownTime;
	public PacifyTrigger pacifyTrigger;

	int state;

	/// <summary>
	/// True for any PacifyState other than -1, so it stays true until the state returns to -1.
	/// </summary>
	public bool IsCharging {
		get {
			return enabled || animator.GetInteger (AnimatorHash.PacifyState) != -1;
		}
	}

	void Awake(){
		iCoolDown = GetComponent <ICoolDown> ();
		animator = GetComponentInChildren <Animator> ();
		iStunReference = GetComponent <IStunReference> ();
		audioMinion = GetComponent<AudioMinion> ();
		iIdentificable = GetComponent <IIdentificable> ();
	}

	void OnEnable(){
		animator.SetInteger (AnimatorHash.PacifyState, 1);

		//Pacify head
		animator.SetTrigger (AnimatorHash.PacifyHead);
	
		//Stun for skill effect
		if (iStunReference.IStun != null) {
			iStunReference.IStun.Stun ();
		}

		iCoolDown.CoolDownTime = cooldownTime;
		iCoolDown.Enabled = true;
		        
		pacifyParticles.Play (false);


		Singleton<UIAudioManager>.Instance.PlaySkillNinja (iIdentificable.ID);

		pacifyTrigger.enabled = true;
	}

	void Update(){
		// Both layers are checked so that a throw playing on either one keeps the skill running.
		if (!animator.IsCurrentAnimation(AnimatorHash.ThrowShuriken, 0) &&
		   !animator.IsCurrentAnimation(AnimatorHash.ThrowShuriken, 1) &&
	 	   !pacifyParticles.isPlaying)
			Disable ();
	}
				

	void OnDisable(){
		state = 0;
	}

	void WaitThisFrame(){
		state++;
	}

	public void Charge(){

		// The >= 0 test refuses a new charge while one is pending (0) or running (1).
		if (enabled || animator.GetInteger (AnimatorHash.PacifyState) >= 0)
			return;

		animator.SetInteger (AnimatorHash.PacifyState, 0);
	}

	public void Activate(){

		if (enabled || animator.GetInteger (AnimatorHash.PacifyState) != 0)
			return;

		enabled = true;
	}

	public void Disable(){
		enabled = false;
		state = 0;
		pacifyTrigger.SafeDisable ();

		animator.SetInteger (AnimatorHash.PacifyState, -1);
		animator.ResetTrigger (AnimatorHash.PacifyHead);
	}
}
