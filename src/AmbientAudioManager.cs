/*
 * Finds the scene's ambient sources once in Start and fades each one out on request, skipping
 * entries that have since been destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmbientAudioManager : Singleton<AmbientAudioManager> {
    private AmbientAudioSource[] ambients;

    private void Awake() {
        CacheSingleton(this);
    }

    private void Start() {
        // This runs only once, so ambient sources created after Start are never faded by this
        // manager.
        ambients = FindObjectsOfType<AmbientAudioSource>();
    }

    public void FadeOut() {
        if (ambients != null) {
            for (int i = 0; i < ambients.Length; i++) {
                if (ambients[i] != null) {
                    ambients[i].FadeOut();
                }
            }
        }
    }
}
