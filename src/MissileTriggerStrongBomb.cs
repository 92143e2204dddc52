/*
 * Receives missile hits on a child of a DetectionBomb object. A hit replays its legacy animation
 * from the start, audio noise plays the force-field sound, and visual noise is passed to the
 * parent DetectionBomb.
 */
using UnityEngine;

public class MissileTriggerStrongBomb : MonoBehaviour, IMissileReceiver, IAudibleNoiseMaker, IVisualNoiseMaker {
	
	private Animation legacyAnimation;
	
	public AudioBomb audioBomb;
	
	private DetectionBomb detectionBomb;

	#region Interface implementations
	
	public ImpactSoundClip ImpactSound{
		get {return ImpactSoundClip.Electricity;}
	}
	#endregion
	
	void Awake(){
		legacyAnimation = GetComponent<Animation>();
		
		detectionBomb = transform.parent.GetComponent<DetectionBomb>();
	}
	
	public void GetHit () {
		legacyAnimation.Rewind();
		legacyAnimation.Play();
	}
	
	public void MakeAudioNoise () {
		audioBomb.PlayForceFieldSound();
	}
	
	public void MakeVisualNoise () {
		detectionBomb.MakeVisualNoise();
	}
}
