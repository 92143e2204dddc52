using UnityEngine;

/// <summary>
/// Makes a sound that guards can hear.
/// </summary>
public interface IAudibleNoiseMaker {
	void MakeAudioNoise();
}
