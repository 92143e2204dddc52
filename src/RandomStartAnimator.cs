/*
 * Delays the start of this object's Animator and legacy Animation, looking in children when either
 * is missing on the object itself. Awake disables both, and Start launches a real-time wait for
 * each one found, each with its own random delay from randomStartTime. When a wait ends, that
 * component is re-enabled; the legacy Animation is also told to play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomStartAnimator : MonoBehaviour {

    private Animator animator;
    private Animation legacyAnimation;
    public MinMax randomStartTime;

    private void Awake() {
        animator = GetComponent<Animator>();
        legacyAnimation = GetComponent<Animation>();

        // Only the first matching child is used, and a component on the object itself takes
        // precedence.
        if (!animator) {
            animator = GetComponentInChildren<Animator>();
        }

        if (!legacyAnimation) {
            legacyAnimation = GetComponentInChildren<Animation>();
        }

        if (animator != null) {
            animator.enabled = false;
        }

        if (legacyAnimation != null) {
            legacyAnimation.enabled = false;
        }
    }

    private void Start() {
        if (animator) {
            StartCoroutine(EnableAnimatorAfterSeconds(Random.Range(randomStartTime.min, randomStartTime.max), animator));
        }

        if (legacyAnimation) {
            StartCoroutine(EnableAnimatorAfterSeconds(Random.Range(randomStartTime.min, randomStartTime.max), legacyAnimation));
        }
    }

    private IEnumerator EnableAnimatorAfterSeconds(float waitForSeconds, Animator animator) {
        yield return Yielders.GetRealTime(waitForSeconds);
        animator.enabled = true;
        // Disabling this script does not stop its coroutines, so a pending wait for the other
        // component still finishes.
        enabled = false;
    }

    private IEnumerator EnableAnimatorAfterSeconds(float waitForSeconds, Animation legacyAnimation) {
        yield return Yielders.GetRealTime(waitForSeconds);
        legacyAnimation.enabled = true;
        legacyAnimation.Play();
        enabled = false;
    }
}
