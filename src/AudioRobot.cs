/*
 * Gathers a robot's sound sources behind one method per sound, so animation events and behaviours
 * can start, stop or fade them without touching the sources. Looping sounds fade in and out
 * through SmartAudioSource, while servo and ambient one-shots come from SfxCollection picks.
 * PitchAlert reads and writes the charge source's pitch.
 */
using UnityEngine;

public class AudioRobot : MonoBehaviour, IPlayFootstep, IPlayServo
{
	public AudioSource footstep;
	public SmartAudioSource footstepContinous;
	public AudioSource servo, scanServo;
	public AudioSource charge, onStun, offStun, beep, noticeHuh;
	public AudioSource noticeScanStep;
	public SmartAudioSource noticeScanContinuous;
	public SfxCollection servos;
	public SfxCollection ambients;
	float delayBetweenServoClick;
	float counter;

	public float PitchAlert { get{return charge.pitch;} set{charge.pitch = value;} }
	public float DelayBetweenHeadClick { get{return delayBetweenServoClick;} set{delayBetweenServoClick = value;} }

	void Awake()
	{
	}

	public void PlayFootstep()
	{
		footstep.PlayWithRandomPitch();
	}

	/// <summary>
	/// Uses the same source and random pitch as a normal footstep.
	/// </summary>
	public void PlayTurnFootstep()
	{
		footstep.PlayWithRandomPitch();
	}

	public void PlayServoOneShot()
	{
		servos.Play();
	}

	public void PlayServo()
	{
		// The guard stops repeated calls from restarting the servo clip while it is already
		// playing.
		if(!servo.isPlaying)
		{
			servo.Play();
		}
	}

	public void PlayScanServo()
	{
		// Unlike PlayServo, there is no isPlaying check here, so each call restarts the scan servo
		// clip.
		scanServo.Play();
	}

	public void StopServo()
	{
		servo.Stop();
	}

	public void PlayCharge()
	{
		charge.Play();
	}
	public void StopCharge()
	{
		charge.Stop();
	}

	public void PlayOnStun()
	{
		onStun.Play();
	}

	public void PlayOffStun()
	{
		offStun.Play();
	}
	public void PlayBeep()
	{
		beep.Play();
	}

	public void PlayNoticeHuh()
	{
		noticeHuh.Play();
	}

	public void StopNoticeHuh()
	{
		noticeHuh.Stop();
	}

	public void PlayNoticeScanContinuous()
	{
		noticeScanContinuous.FadeIn();
	}
	public void StopNoticeScanContinuous()
	{
		noticeScanContinuous.FadeOut();
	}

	public void PlayNoticeScanStep()
	{
		noticeScanStep.Play();
	}

	public void PlayContinousFootStep()
	{
		footstepContinous.FadeIn();
	}

	public void StopContinousFootStep()
	{
		footstepContinous.FadeOut();
	}

	public void PlayAmbientSound()
	{
		ambients.Play();
	}
}
