/*
 * Applies the pacify hit to whatever enters its collider while enabled. Each entering object is
 * first tested with a linecast from the ray origin against hitMask; if nothing blocks it, its
 * missile receiver and its audible and visual noise makers are each triggered once per enable. The
 * lists that track these are emptied in OnDisable. A TriggerGong is struck only once per enable:
 * the first one is stored and later gongs are ignored. OnDrawGizmosSelected draws the last
 * target's line of sight in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(Collider))]
public class PacifyTrigger : MonoBehaviour, IDebugable
{
	IDebug iDebug;
	public bool isDebugable;
	public bool IsDebugable{ get { return isDebugable; } }
	public string Identifier { get { return "<color=yellow>PacifyNinja</color>"; } }
	
	public Transform rayCastTransform;
	Collider baseCollider;
	TriggerGong triggerGong;

	/// <summary>
	/// These lists record what was already hit during the current enable, so a collider that leaves
	/// and re-enters is not hit again; OnDisable empties them.
	/// </summary>
	List<IMissileReceiver> missileReceivers = new List<IMissileReceiver> (3);
	List<IAudibleNoiseMaker> audibleNoiseMakers = new List<IAudibleNoiseMaker> (3);
	List<IVisualNoiseMaker> visualNoiseMakers = new List<IVisualNoiseMaker> (3);

	public LayerMask hitMask;

	Vector3 target;

	void Awake ()
	{
		baseCollider = GetComponent <Collider> ();
		// Assumes a parent transform exists, since IDebug is looked up there.
		iDebug = transform.parent.GetComponent <IDebug>();
	}

	void OnEnable ()
	{
		baseCollider.enabled = true;

		if (isDebugable) {
			iDebug.LogEnable (this);
		}
	}

	void OnDisable ()
	{
		baseCollider.SafeDisable ();

		if (missileReceivers != null) {
			missileReceivers.Clear ();
		} 

		if (audibleNoiseMakers != null) {
			audibleNoiseMakers.Clear ();
		}

		if (visualNoiseMakers != null) {
			visualNoiseMakers.Clear ();
		}

		triggerGong = null;

		if (isDebugable) {
			iDebug.LogDisable (this);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Moving the target to the ray origin's height keeps the blocking test level: a target at
		// height 0 with the origin at 1.2 is tested at 1.2.
		Vector3 nonRaySedTarget = other.transform.position;
		nonRaySedTarget.y = rayCastTransform.position.y;

		target = nonRaySedTarget;

		if (IsTargetBlocked (nonRaySedTarget)) {
			if (isDebugable) {
				iDebug.Log (this, "Target was blocked, no hit!");			
			}

			return;
		}

			

		// GetComponent yields null for components the object lacks, and DoEveryThing skips nulls,
		// so one object may act as any mix of the three.
		TriggerGong iTriggerGong = other.GetComponent <TriggerGong> ();
		IMissileReceiver iMissileReceiver = other.GetComponent <IMissileReceiver> ();
		IAudibleNoiseMaker iAudibleNoiseMaker = other.GetComponent <IAudibleNoiseMaker> ();
		IVisualNoiseMaker iVisualNoiseMaker = other.GetComponent <IVisualNoiseMaker> ();

		//Is Gong hit bool was false at the beginning
		if (!IsGongHit ()) {
		
			if (isDebugable) {
				iDebug.Log (this, "GONG has NOT been hit");
			}

			//But if it is gong this frame...
			if (iTriggerGong != null) {
				
				//...then store it
				triggerGong = iTriggerGong;

				//and go on
				DoEveryThing (iMissileReceiver, iAudibleNoiseMaker, iVisualNoiseMaker);

				if (isDebugable) {
					iDebug.Log (this, "This is GONG, hit!");
				}

			}
            //it is not gong
            else {
				
				DoEveryThing (iMissileReceiver, iAudibleNoiseMaker, iVisualNoiseMaker);

				if (isDebugable) {
					iDebug.Log (this, "This is NOT GONG, hit!");
				}
			}

		}

		//Is Gong hit bool was true at the beginning
		else {
		
			if (isDebugable) {
				iDebug.Log (this, "GONG has NOT been hit");
			}

			// A later gong in the same enable is skipped entirely, along with any receiver or
			// noise maker on that same object.
			if (iTriggerGong == null) {
				
				//gong was already hit, so we hit only other things than Gong

				DoEveryThing (iMissileReceiver, iAudibleNoiseMaker, iVisualNoiseMaker);

				if (isDebugable) {
					iDebug.Log (this, "This is NOT GONG, hit!");
				}
			} else {
				
				if (isDebugable) {
					iDebug.Log (this, "This is GONG, abort!");
				}
			}
		}
	}

	void OnDrawGizmosSelected ()
	{
		RaycastHit hit;
		Physics.Linecast (rayCastTransform.position, target, out hit, hitMask);

		if (hit.collider == null) {
			Gizmos.color = Color.green;
			Gizmos.DrawLine (rayCastTransform.position, target);
		} else {
			// The clear part of the line is green in both branches; the red part runs from the hit
			// point to the target.
			Gizmos.color = Color.green;
			Gizmos.DrawLine (rayCastTransform.position, hit.point);
			Gizmos.color = Color.red;
			Gizmos.DrawLine (hit.point, target);
		}
	}

	bool IsTargetBlocked (Vector3 target)
	{
		return Physics.Linecast (rayCastTransform.position, target, hitMask);
	}

	bool IsGongHit(){
		return triggerGong != null;
	}
		

	void DoEveryThing(IMissileReceiver iMissileReceiver, IAudibleNoiseMaker iAudibleNoiseMaker, IVisualNoiseMaker iVisualNoiseMaker){
	
		if (iMissileReceiver != null && !missileReceivers.Contains(iMissileReceiver)) {
			missileReceivers.Add (iMissileReceiver);
			iMissileReceiver.GetHit ();
		}

		if (iAudibleNoiseMaker != null && !audibleNoiseMakers.Contains(iAudibleNoiseMaker)) {
			audibleNoiseMakers.Add (iAudibleNoiseMaker);
			iAudibleNoiseMaker.MakeAudioNoise ();
		}

		if (iVisualNoiseMaker != null && !visualNoiseMakers.Contains(iVisualNoiseMaker)) {
			visualNoiseMakers.Add (iVisualNoiseMaker);
			iVisualNoiseMaker.MakeVisualNoise ();
		}
	}
}
