using UnityEngine;

public static class AudioSourceExtensions {

	/// <summary>
	/// The pitch range used when a caller gives none, the same slight variation the gong uses.
	/// </summary>
	const float defaultMinPitch = 0.92f;
	const float defaultMaxPitch = 1.08f;

	public static void PlayWithRandomPitch(this AudioSource audioSource) {
		audioSource.PlayWithRandomPitch(defaultMinPitch, defaultMaxPitch);
	}

	/// <summary>
	/// The pitch stays on the source after the sound, until the next call sets a new one.
	/// </summary>
	public static void PlayWithRandomPitch(this AudioSource audioSource, float minPitch, float maxPitch) {
		audioSource.pitch = Random.Range(minPitch, maxPitch);
		audioSource.Play();
	}
}
