/*
 * Plays a legacy animation while enabled and disables itself once the animation stops. GetHit
 * re-enables it, which restarts the animation through OnEnable. It also claims a noise lamp effect
 * from the pool at noisePosition and plays the audio source.
 */
using UnityEngine;

public class Shrub : MonoBehaviour, IMissileReceiver, IVisualNoiseMaker, IAudibleNoiseMaker {
	public Animation animationLegacy;
	public AudioSource audioSource;
	public Transform noisePosition;
	public float noiseSize;



	#region IMissileReceiver
	public ImpactSoundClip ImpactSound {
		get { return ImpactSoundClip.None; }
	}
	#endregion

	private void Awake () {
		
	}

	private void OnEnable() {
		animationLegacy.Play();
	}

	private void Update() {
		// Turning the component off here means a later GetHit triggers OnEnable again and replays
		// the animation.
		if(!animationLegacy.isPlaying) {
			enabled = false;
		}
	}

	private void OnDisable() {
		
	}






	#region IMissileReceiver Implementation
	public void GetHit() {
		// Setting enabled on an already enabled component does not call OnEnable, so a hit during
		// playback does not restart the animation.
		enabled = true;
		MakeVisualNoise();
		MakeAudioNoise();
	}
	#endregion

	#region IVisualNoiseMaker Implementation
	public void MakeVisualNoise() {
		NoiseLampEffect noiseLampEffect = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
		noiseLampEffect.SetPosition(noisePosition.position);
		noiseLampEffect.SetSize(noiseSize);
		noiseLampEffect.SetOwner(transform);
		// The claimed effect is configured first and enabled last.
		noiseLampEffect.enabled = true;
	}
	#endregion

	#region IAudibleNoiseMaker
	public void MakeAudioNoise() {
		audioSource.Play();
	}
	#endregion
}
