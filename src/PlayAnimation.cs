/*
 * Plays the legacy Animation on this object each time the component is enabled.
 */
using UnityEngine;

public class PlayAnimation : MonoBehaviour {

    private Animation legacyAnimation;

    private void Awake() {
        legacyAnimation = GetComponent<Animation>();
    }


    private void OnEnable() {
        legacyAnimation.Play();
    }
}
