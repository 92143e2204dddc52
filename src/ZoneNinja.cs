using UnityEngine;

/// <summary>
/// The ninja's part that knows which door activator's zone it stands in; ZoneTriggerDoorActivator
/// reports entering and leaving, and the action button pulls the lever of the current ninja's zone.
/// </summary>
public class ZoneNinja : MonoBehaviour, IDoorActivatorZoneable
{
	[SerializeField][ShowOnly]
	private string zone;

	private IDoorActivator iDoorActivator;

	public IDoorActivator DoorActivator
	{
		get { return iDoorActivator; }
	}

	public void EnterZone(IDoorActivator iDoorActivator)
	{
		this.iDoorActivator = iDoorActivator;
		zone = iDoorActivator.Go.name;
	}

	public void ExitZone()
	{
		iDoorActivator = null;
		zone = "";
	}
}
