/*
 * Relays hits and visual-noise requests to the inherited gong, and also runs the inherited
 * PlayAnimation on a hit.
 */
using UnityEngine;

public class NorthTriggerGong : TriggerGong, IMissileReceiver, IVisualNoiseMaker {
	
	public ImpactSoundClip ImpactSound{get{return ImpactSoundClip.None;}}
	
	public void GetHit() {
		PlayAnimation();
		gong.MakeAudioNoise();
	}
	
	public void MakeVisualNoise() {
		gong.MakeVisualNoise();
	}
}
