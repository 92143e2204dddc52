/*
 * Collects the controllables standing inside the goal trigger. Each one that enters gets its
 * particles switched on. When the list matches the minion count, or DragManager reports every
 * ninja grouped, the level ends through GameplayManager and the component disables itself.
 * EndLevel calls Reset to empty the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EndLevelTrigger : MonoBehaviour, IResetable
{
    private List<IControllable> ninjas = new List<IControllable>(3);



    private void Awake()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        IControllable controllable = other.GetComponent<IControllable>();
        if (controllable != null)
        {
            ninjas.SafeAdd(controllable);
            // Every IControllable that enters must also carry an EndLevelNinja, or this call
            // throws.
            other.GetComponent<EndLevelNinja>().EnableParticleSystem();

            // With three minions, the level ends once the list holds three entries, or earlier if
            // all ninjas are grouped.
            if (ninjas.Count == MinionManager.Instance.GetMinionCount() || DragManager.Instance.AreAllNinjasInGroup)
            {
                GameplayManager.Instance.End();
                enabled = false; // to avoid any outside trigger interference
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        IControllable controllable = other.GetComponent<IControllable>();
        if (controllable != null)
        {
            // The ninja is still removed from the list even while its particles are kept on.
            if (!GameplayManager.Instance.IsEndingLevel) // (avoid from playing it off when analyzing the ninjas at the end)
                other.GetComponent<EndLevelNinja>().DisableParticleSystem();
            ninjas.SafeRemove(controllable);
        }
    }

    public void Reset()
    {
        ninjas.Clear();
    }
}
