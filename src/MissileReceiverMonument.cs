/*
 * Passes a missile hit on to the assigned Monument, latching either a rotation or the next emerge
 * step according to monumentAction; any other action value does nothing.
 */
using UnityEngine;

public class MissileReceiverMonument : MonoBehaviour, IMissileReceiver {

	public Monument monument;
	public MonumentAction monumentAction;
	
	public ImpactSoundClip ImpactSound{get{return ImpactSoundClip.Ping;}}
	
	void Awake() {
	
	}
	
	public void GetHit() {
		switch (monumentAction) {
			case MonumentAction.Rotate: {
				monument.Rotate();
				break;
			}
			
			case MonumentAction.ShowNext: {
				monument.ShowNext();
				break;
			}
		}
	}
}
