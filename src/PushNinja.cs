/*
 * Moves a character controller along a set direction for a timed push, adding gravity each frame.
 * Being enabled is the pushing state, and Update turns it off when the timer runs out.
 */
using UnityEngine;

public class PushNinja : BaseBehaviour, IPushable
{
	//Reference
	IGravity iGravity;
	CharacterController cc;

	//Stuffs can change
	PushSettings pushSettings;
	Vector3 pushDirection = Vector3.forward;
	float currentForce;
	float pushTimeCnt;

	public bool IsPushing {get {return enabled;}} 

	void Awake(){
		iGravity = GetComponent <IGravity> ();
		cc = GetComponent <CharacterController> ();	
	}

	void OnEnable(){
		pushTimeCnt = pushSettings.pushTime;	
	}

	void Update(){
		
		pushTimeCnt -= Time.deltaTime;

		cc.Move (pushDirection * pushSettings.speed * Time.deltaTime + iGravity.GetGravity());

		if (pushTimeCnt <= 0) {
			enabled = false;
		}
	}

	public void Push(Vector3 direction, PushSettings pushSettings){
		
		// Stored before enabling because OnEnable reads pushTime from these settings.
		this.pushSettings = pushSettings;
		pushDirection = direction;
		enabled = true;
	}
}
