/*
 * Hits play the inherited gong animation and the linked gong's sound; visual noise is delegated to
 * the gong as well.
 */
using UnityEngine;

public class SouthTriggerGong : TriggerGong, IMissileReceiver, IVisualNoiseMaker {

	#region IMissileReceiver
	public ImpactSoundClip ImpactSound {
		get { return ImpactSoundClip.None; }
	}

	public void GetHit() {
		PlayAnimation();
		gong.MakeAudioNoise();
	}
	#endregion


	#region IVisualNoiseMaker
	public void MakeVisualNoise() {
		gong.MakeVisualNoise();
	}
	#endregion
}
