using UnityEngine;

//Should be attached to a collider parent of doors
//Or to a simple collider in the route of doors
//It just disables collisions in the dedicated cameraTarget gameobject
public class TriggerEnterPerspectivePartialBounds : MonoBehaviour 
{
	public PartialRotatableBounds partialBounds;
	//If the we do not care about the collider being within bounds when a door is open
	public bool disableAfterDoorOpens;
	//If the we do not care about the collider being within bounds when a lever is triggered
	public bool disableAfterLeverIsTriggered;
	//The ID of either the door or its activator
	public int activatorOrDoorID;
	
	void Awake()
	{
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Both door checks run before any collider lookup, so once the configured lever or door
		// condition holds, the bounds are never applied again.
		if(disableAfterLeverIsTriggered && 
		Singleton<DoorManager>.Instance.IsDoorActivatorEnabled(activatorOrDoorID, DoorActivatorType.Lever))
			return;
		
		if(disableAfterDoorOpens && Singleton<DoorManager>.Instance.IsDoorOpen(activatorOrDoorID))
			return;
		
		// Colliders without an IIdentificable, and minions that are not current, are ignored.
		IIdentificable identificable = other.GetComponent<IIdentificable>();
		if(identificable!=null)
		{
			//Only affect the current minion
			if(Singleton<MinionManager>.Instance.AmICurrent(identificable.ID))
			{	
				partialBounds.Use();
			}
		}
	}
}
