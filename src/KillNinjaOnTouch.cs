/*
 * A trigger that kills whatever IKillable sits on the parent of the entering collider, and only
 * while gameplay is running. When fallKill is set it kills with a fall, otherwise with killType,
 * and both pass this transform.
 */
using UnityEngine;

public class KillNinjaOnTouch : MonoBehaviour {

    private Transform tf;

    public bool fallKill = false;

    public KillType killType;



    void Awake() {
        tf = transform;
    }

    void OnTriggerEnter(Collider other) {

        if (!GameplayManager.Instance.IsPlaying) {
            return;
        }

        var killable = other.transform.parent.GetComponent<IKillable>();
        if (killable != null) {
            if (fallKill) {
                killable.KillWithFall(tf);
            } else {
                killable.Kill(tf, killType, null);
            }

        }
    }
}
