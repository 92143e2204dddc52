/*
 * A trigger that fades in its own clip on the main music source when the current minion, matched
 * by IIdentificable ID, enters it.
 */
using UnityEngine;

public class FadeInMusicTrigger : MonoBehaviour {
    public AudioClip musicClip;
    public bool enableOnlyOnce;
    private bool hasBeenEnabled;

    private Collider baseCollider;

    private void Awake() {
        baseCollider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other) {
        // In once-only mode, any entry after the first successful one switches the collider off
        // instead of acting again.
        if (enableOnlyOnce && hasBeenEnabled) {
            baseCollider.enabled = false;
            return;
        }
        IIdentificable iIdentificable = other.GetComponent<IIdentificable>();
        if (iIdentificable != null && MinionManager.Instance.AmICurrent(iIdentificable.ID)) {
            MusicManager.Instance.FadeInMusic(musicClip);
            hasBeenEnabled = true;
        }
    }
}
