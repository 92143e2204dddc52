using UnityEngine;

/// <summary>
/// Sounds of a bomb: its rolling while it roams, the blast, and the force field a missile meets.
/// </summary>
public class AudioBomb : MonoBehaviour
{
	public AudioSource explosion;
	public AudioSource forceField;
	public SmartAudioSource movement;

	public void PlayExplosionSound()
	{
		explosion.PlayWithRandomPitch();
	}

	public void PlayForceFieldSound()
	{
		forceField.Play();
	}

	/// <summary>
	/// The rolling sound fades in and out instead of starting and stopping abruptly.
	/// </summary>
	public void PlayMovementSound()
	{
		movement.FadeIn();
	}

	public void StopMovementSound()
	{
		movement.FadeOut();
	}
}
