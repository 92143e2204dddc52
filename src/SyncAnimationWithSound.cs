/*
 * Keeps legacy animations locked to an ambient sound's playback position. Start collects the named
 * clip's state from each Animation, enables each state at full weight, plays the animations and
 * fades the sound in. A coroutine then copies the audio time into every state immediately and
 * again every syncTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SyncAnimationWithSound : MonoBehaviour {
    public AmbientAudioSource audioSource;
    public Animation[] legacyAnimations;
    public string clipName;
    private List<AnimationState> states = new List<AnimationState>(3);
    private float syncTime = 6.578f;

    private void Start() {
        if (audioSource != null && legacyAnimations != null) {
            for (int i = 0; i < legacyAnimations.Length; i++) {
                // Each Animation must contain a clip named clipName, because its state is used
                // directly below.
                states.Add(legacyAnimations[i][clipName]);
            }
            for (int i = 0; i < states.Count; i++) {
                states[i].weight = 1;
                states[i].enabled = true;
            }
            for (int i = 0; i < legacyAnimations.Length; i++) {
                legacyAnimations[i].Play();
            }
            audioSource.FadeIn();
            StartCoroutine(WaitForSeconds(syncTime));
        }
    }

    private void Update() {

    }

    private void OnDestroy() {
        StopAllCoroutines();
    }

    private IEnumerator WaitForSeconds(float seconds) {
        for (int i = 0; i < states.Count; i++) {
            states[i].time = audioSource.time;
        }
        while (true) {
            // Re-copying the audio time on each interval corrects any drift between the animations
            // and the sound.
            yield return Yielders.Get(seconds);
            for (int i = 0; i < states.Count; i++) {
                states[i].time = audioSource.time;
            }
        }
    }
}
