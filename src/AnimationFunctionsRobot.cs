/*
 * Sends turn-footstep animation events to the AudioRobot found under the parent transform; plain
 * footstep events play nothing.
 */
using UnityEngine;

public class AnimationFunctionsRobot : MonoBehaviour, IPlayFootstep
{
	AudioRobot audioRobot;
	void Awake()
	{
		audioRobot = transform.parent.GetComponentInChildren<AudioRobot>();
	}

	public void PlayFootstep()
	{

	}

	public void PlayTurnFootstep()
	{
		audioRobot.PlayTurnFootstep();
	}
}
