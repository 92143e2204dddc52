/*
 * A trigger that fades out either the ambient or the main music source, as chosen by musicTrack,
 * when the current minion enters it. In once-only mode the collider is switched off on the next
 * entry after the trigger has fired.
 */
using UnityEngine;

public class FadeOutMusicTrigger : MonoBehaviour {
    public MusicTrack musicTrack = MusicTrack.Ambient;
    public bool enableOnlyOnce;
    private bool hasBeenEnabled;
    private Collider baseCollider;

    private void Awake() {
        baseCollider = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other) {
        if (enableOnlyOnce && hasBeenEnabled) {
            baseCollider.enabled = false;
            return;
        }
        IIdentificable iIdentificable = other.GetComponent<IIdentificable>();
        if (iIdentificable != null && MinionManager.Instance.AmICurrent(iIdentificable.ID)) {
            // Any other MusicTrack value fades nothing but still marks the trigger as fired.
            switch (musicTrack) {
                case MusicTrack.Ambient:
                    MusicManager.Instance.FadeOutAmbient();
                    break;
                case MusicTrack.Main:
                    MusicManager.Instance.FadeOutMusic();
                    break;
            }
            
            hasBeenEnabled = true;
        }
    }
}
