/*
 * Turns a missile hit into a door-activator command: the IDoorActivator on doorActivator, fetched
 * once in Awake, is switched off, on or toggled as actionOnHit selects.
 */
using UnityEngine;

public class OnMissileHitDoorActivator : MonoBehaviour, IMissileReceiver
{
    public Transform doorActivator;
    public DoorActivatorAction actionOnHit;
    
    private IDoorActivator iDoorActivator;

    public ImpactSoundClip ImpactSound { get { return ImpactSoundClip.Electricity; } }
    
    private void Awake()
    {
        iDoorActivator = doorActivator.GetComponent<IDoorActivator>();
    }

    public void GetHit()
    {
        // Any other actionOnHit value falls through, and the hit does nothing.
        switch (actionOnHit)
        {
            case DoorActivatorAction.Off:
                iDoorActivator.Enabled = false;
                break;
            case DoorActivatorAction.On:
                iDoorActivator.Enabled = true;
                break;
            case DoorActivatorAction.Toggle:
                iDoorActivator.Toggle();
                break;
        }
    }
}
