using UnityEngine;

/// <summary>
/// Something that can stand in a door activator's zone, such as a ninja near a lever; only one
/// zone at a time, so ExitZone takes no activator. DoorActivator is the one whose zone it stands
/// in, null outside every zone.
/// </summary>
public interface IDoorActivatorZoneable {
	IDoorActivator DoorActivator { get; }

	void EnterZone(IDoorActivator iDoorActivator);
	void ExitZone();
}
