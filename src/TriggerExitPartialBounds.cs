using UnityEngine;

//Should be attached to a collider just outside the trigger point collider
//Just disable thecameras confinner at an specific gameobject. It there was only to change them, you
//should use a TriggerPoint
public class TriggerExitPartialBounds : MonoBehaviour 
{
	public PartialBounds partialBounds;
	
	#region Implementation
	void Awake()
	{
	}
	#endregion

	/// <summary>
	/// Despite the class name this reacts on enter: the collider sits just outside the entry
	/// trigger, so crossing it means the character has left.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{		
		IIdentificable identificable = other.GetComponent<IIdentificable>();
		if(identificable!=null)
		{
			//Only affect the current minion
			if(Singleton<MinionManager>.Instance.AmICurrent(identificable.ID))
			{
                // Only disables the component; it is never re-enabled here.
                partialBounds.enabled = false;

			}
		}
	}
}
