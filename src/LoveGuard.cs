/*
 * Plays the guard's dance while the component is enabled. OnEnable picks a random dance, sets the
 * animator parameters, claims a pooled Heart that follows heartPosition, and resets the visual
 * path. Update reads ObjectToLove every frame, so it must be set before enabling, and turns the
 * component off once IsShowingLove is false. OnDisable raises OnComplete, clears the animator
 * parameters if the animator is healthy, drops ObjectToLove and stops the heart's particles.
 */
using System;
using UnityEngine;

public class LoveGuard : MonoBehaviour, ILoving, IEnablable, IOnComplete
{
    public event MonoAction OnComplete;

    Animator animator;
    VisualPathGuard visualPathGuard;
    public Transform heartPosition;

    [Range(1, 2)]
    public int numberOfDanceAnimations;

    Heart heart;
    ILoveable iLoveable;

    public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }

    public ILoveable ObjectToLove
    {
        get
        {
            return iLoveable;
        }
        set
        {
            iLoveable = value;
        }
    }

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        visualPathGuard = GetComponent<VisualPathGuard>();
    }

    void OnEnable()
    {
        // The integer Random.Range excludes its upper bound, so a value of 2 picks 0 or 1 and a
        // value of 1 always picks 0.
        int danceNumber = UnityEngine.Random.Range(0, numberOfDanceAnimations);

        animator.SetInteger(AnimatorHash.Dance, danceNumber);
        animator.SetBool(AnimatorHash.DanceLaser, true);

        heart = Singleton<EffectsPool>.Instance.Claim<Heart>();
        heart.SetObjectToFollow(heartPosition);
        heart.EnableParticleSystem();

        visualPathGuard.ResetPath();
    }

    void Update()
    {
        if(!iLoveable.IsShowingLove)
        {
            enabled = false;
        }
    }

    void OnDisable()
    {
        // Raised before iLoveable is cleared, so handlers can still read ObjectToLove.
        if(OnComplete != null)
        {
            OnComplete();
        }

        if(animator.IsHealthy())
        {
            animator.SetInteger(AnimatorHash.Dance, -1);
            animator.SetBool(AnimatorHash.DanceLaser, false);
        }

        // Cleared so that a new ObjectToLove has to be assigned before the next enable.
        iLoveable = null;

        if(heart != null)
        {
            heart.DisableParticleSystem();
        }
    }
}
