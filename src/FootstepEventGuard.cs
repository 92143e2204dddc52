/*
 * Plays the guard's walk sound at chosen points of one animator state's cycle. Each frame it reads
 * the default layer. While that layer is in the configured state, the fractional part of
 * normalizedTime is compared with every playEventAt threshold. Each threshold fires once per loop,
 * and its played flag is cleared when the integer part of normalizedTime changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class FootstepEventGuard : MonoBehaviour
{
    Animator animator;
    AnimatorStateInfo animatorStateInfo;
    List<bool> played = new List<bool>();
    int timeInt = -1;

    public AudioGuard audioGuard;

    [Range(0f, 1f)]
    public float[] playEventAt;
    float timeDecimal;

    public string animatorState;
    int shortNameHash;

    void Awake()
    {
        animator = GetComponent<Animator>();

        // Builds one played flag per threshold, so playEventAt must already be filled in when
        // Awake runs.
        for(int i = 0; i < playEventAt.Length; i++)
        {
            played.Add(false);
        }

        shortNameHash = Animator.StringToHash(animatorState);
    }

    void Update()
    {
        if(!animator || !animator.enabled)
            return;

        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);

        if(animatorStateInfo.shortNameHash == shortNameHash)
        {
            // A change in the integer part marks a new loop of a looping state. For example, going
            // from 1.9 to 2.05 clears every flag, and a threshold of 0.25 then fires once the
            // fraction passes 0.25.
            if(timeInt != (int)animatorStateInfo.normalizedTime)
            {
                for(int i = 0; i < played.Count; i++)
                {
                    played[i] = false;
                }
            }

            timeInt = (int)animatorStateInfo.normalizedTime;
            timeDecimal = animatorStateInfo.normalizedTime % 1;

            for(int i = 0; i < playEventAt.Length; i++)
            {
                if(timeDecimal > playEventAt[i] && !played[i])
                {
                    played[i] = true;
                    PlayEvent();
                }
            }
        }
        else
        {
            // After the state is left, -1 differs from the integer part on re-entry, including 0,
            // so the flags are cleared again.
            timeInt = -1;
        }
    }

    void PlayEvent()
    {
        audioGuard.PlayWalkSound();
    }
}
