/*
 * Acts as a door-activator zone. When a collider whose parent holds an IDoorActivatorZoneable
 * enters this trigger, that object is given the IDoorActivator found on doorActivator in Awake,
 * and on exit it is told it left. Either way, the ActionButtonManager singleton then re-checks the
 * lever action.
 */
using UnityEngine;

public class ZoneTriggerDoorActivator : MonoBehaviour, IResetable
{
    public Transform doorActivator;

    private IDoorActivator iDoorActivator;

    private void Awake()
    {
        iDoorActivator = doorActivator.GetComponent<IDoorActivator>();
    }
    
    private void OnTriggerEnter(Collider other)
    {
        // Expects the collider to sit on a child of the object holding IDoorActivatorZoneable; a
        // collider with no parent is ignored.
        if (other.transform.parent == null) return;
        IDoorActivatorZoneable zonable = other.transform.parent.GetComponent<IDoorActivatorZoneable>();
        if (zonable != null)
        {
            zonable.EnterZone(iDoorActivator);
            Singleton<ActionButtonManager>.Instance.CheckLeverAction();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.transform.parent == null) return;
        IDoorActivatorZoneable zonable = other.transform.parent.GetComponent<IDoorActivatorZoneable>();
        if (zonable != null)
        {
            zonable.ExitZone();
            Singleton<ActionButtonManager>.Instance.CheckLeverAction();
        }
    }

    /// <summary>
    /// The zone keeps no state of its own, so there is nothing to restore.
    /// </summary>
    public void Reset()
    {
    }
}
