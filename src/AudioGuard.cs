/*
 * Holds the guard's sound sources and plays them on request. One-shot cues start only when not
 * already playing, so repeated calls during a cue do not restart it. Walk steps go through a sound
 * collection, and the charge sound fades in and out rather than cutting.
 */
using UnityEngine;

public class AudioGuard : MonoBehaviour
{
    public SfxCollection walkSounds;
    public SmartAudioSource alarm;
    public AudioSource targetFound;
    public AudioSource targetLost;
    public AudioSource question;
    public AudioSource questionBounce;
    public SmartAudioSource charge;
    public void PlayWalkSound()
    {
        walkSounds.Play();
    }

    /// <summary>
    /// withJuice picks the bounce variant; each variant checks only its own source, so the two can
    /// overlap.
    /// </summary>
    public void PlayQuestionSound(bool withJuice)
    {
        if (withJuice)
        {
            if (!this.questionBounce.isPlaying)
                this.questionBounce.Play();
        }
        else
        {
            if (!this.question.isPlaying)
                this.question.Play();
        }
    }

    public void PlayTargetFound()
    {
        if (!this.targetFound.isPlaying)
            this.targetFound.Play();
    }

    public void PlayTargetLost()
    {
        if (!this.targetLost.isPlaying)
            this.targetLost.Play();
    }



    public void PlayAlarm()
    {
    }

    public void StopAlarm()
    {
    }



    public void PlayChargeSound()
    {
        this.charge.FadeIn();
    }

    public void StopChargeSound()
    {
        this.charge.FadeOut();
    }
}
