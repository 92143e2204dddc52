/*
 * Plays footstep sounds with a random pitch inside the configured range and a looping ambient
 * running sound, and switches the footstep sources between full and zero spread for leader and
 * follower roles.
 */
using UnityEngine;
using System;

public class AudioMinion : MonoBehaviour
{
	public AudioSource walkFootstep;
	public AudioSource runFootstep;

	[Range(0.0f, 1.0f)]
	public float footstepMinVol;
	[Range(0.0f, 1.0f)]
	public float footsteoMaxVol;
	[Range(0.0f, 2.0f)]
	public float footstepMinPitch;
	[Range(0.0f, 2.0f)]
	public float footstepMaxPitch;

	public AudioSource ambientRunning;

	public void PlayRunFootstep(float volume)
	{
		runFootstep.PlayWithRandomPitch(footstepMinPitch, footstepMaxPitch);
	}

	public void PlayWalkFootstep(float volume)
	{
		walkFootstep.PlayWithRandomPitch(footstepMinPitch, footstepMaxPitch);
	}

	public void PlayAmbientRunning()
	{
		// The isPlaying check stops repeated calls from restarting the loop from its beginning.
		if (!ambientRunning.isPlaying)
			ambientRunning.Play();
	}

	public void StopAmbientRunning()
	{
		ambientRunning.Stop();
	}

	public void SetLeaderProperties()
	{
		// A 180 degree spread widens the 3D sound across the speakers, and a spread of 0 in
		// SetFollowerProperties restores point-source panning.
		walkFootstep.spread = 180.0f;
		runFootstep.spread = 180.0f;
	}

	public void SetFollowerProperties()
	{
		walkFootstep.spread = 0.0f;
		runFootstep.spread = 0.0f;
	}
}
