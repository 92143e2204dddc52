/*
 * Enables the linked PartialBounds when a collider whose IIdentificable ID is MinionManager's
 * current one enters this trigger.
 */
using UnityEngine;

public class TriggerEnterPartialBounds : MonoBehaviour {
    public PartialBounds partialBounds;

	void Awake () {
	}

    void OnTriggerEnter(Collider other) {
        IIdentificable id = other.GetComponent<IIdentificable>();

        if(id != null && Singleton<MinionManager>.Instance.AmICurrent(id.ID)) {
            partialBounds.enabled = true;
        }
    }
}
