/*
 * Calls PlayEvent once for each listed normalized time during every loop of one named animator
 * state on the default layer. Update compares the state's loop count with the last count seen and
 * clears the played flags when it changes, so the thresholds fire again on each loop. Leaving the
 * state resets the count to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationEvent : MonoBehaviour {

    private Animator animator;
    private AnimatorStateInfo animatorStateInfo;
    private List<bool> played = new List<bool>();
    [Range(0f, 1f)]
    public float[] playEventAt;
    private int timeInt = -1;
    private float timeDecimal;
    public string animatorState;
    private int shortNameHash;

    private void Awake() {
        animator = GetComponent<Animator>();
        for (int i = 0; i < playEventAt.Length; i++) {
            played.Add(false);
        }
        shortNameHash = Animator.StringToHash(animatorState);
    }

    private void Update() {
        if (animator == null || !animator.enabled) {
            return;
        }
        animatorStateInfo = animator.GetCurrentAnimatorStateInfo(AnimatorSetup.LAYER_DEFAULT);
        if (animatorStateInfo.shortNameHash == shortNameHash) {
            // The integer part of normalizedTime counts completed loops. For example, going from
            // 1.9 to 2.05 changes it from 1 to 2 and clears every flag.
            if (timeInt != (int)animatorStateInfo.normalizedTime) {
                for (int i = 0; i < played.Count; i++) {
                    played[i] = false;
                }
            }
            timeInt = (int)animatorStateInfo.normalizedTime;
            timeDecimal = animatorStateInfo.normalizedTime % 1f;
            for (int i = 0; i < playEventAt.Length; i++) {
                // The test is strictly greater-than, so a threshold of 0 fires only once the time
                // has moved past the start of the loop.
                if (timeDecimal > playEventAt[i] && !played[i]) {
                    played[i] = true;
                    PlayEvent();
                }
            }
        } else {
            timeInt = -1;
        }
    }

    private void OnDisable() {

    }

    public virtual void PlayEvent() {

    }
}
