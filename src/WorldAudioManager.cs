using UnityEngine;

/// <summary>
/// Plays the sounds of the level's world: a ninja falling in the dark, a ninja picked up again, a
/// ninja traversing the goal tube and a missile's impact on what it hits. Each sound puts its clip
/// on its own source and plays it, so a repeat cuts the one before.
/// </summary>
public class WorldAudioManager : Singleton<WorldAudioManager> {
	[Header("Sources")]
	public AudioSource darkFallNinjaSource;
	public AudioSource pickupNinjaSource;
	public AudioSource traverseGoalTubeSource;
	public AudioSource impactSource;

	[Header("Clips")]
	public AudioClip darkFallNinja;
	public AudioClip pickupNinja;
	public AudioClip traverseGoalTube;
	public AudioClip electricityImpact;
	public AudioClip pingImpact;

	void Awake() {
		CacheSingleton(this);
	}

	static void Play(AudioSource source, AudioClip clip) {
		source.clip = clip;
		source.Play();
	}

	public void PlayDarkFallNinja() {
		Play(darkFallNinjaSource, darkFallNinja);
	}

	public void PlayPickupNinja() {
		Play(pickupNinjaSource, pickupNinja);
	}

	public void PlayTraverseGoalTube() {
		Play(traverseGoalTubeSource, traverseGoalTube);
	}

	/// <summary>
	/// The impact a receiver gives; None plays nothing.
	/// </summary>
	public void PlayImpact(ImpactSoundClip impactSound) {
		switch (impactSound) {
			case ImpactSoundClip.Electricity:
				Play(impactSource, electricityImpact);
				break;
			case ImpactSoundClip.Ping:
				Play(impactSource, pingImpact);
				break;
		}
	}
}
