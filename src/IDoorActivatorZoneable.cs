using UnityEngine;

/// <summary>
/// Something that can stand in a door activator's zone, such as a ninja near a lever; only one
/// zone at a time, so ExitZone takes no activator.
/// </summary>
public interface IDoorActivatorZoneable {
	void EnterZone(IDoorActivator iDoorActivator);
	void ExitZone();
}
