using UnityEngine;

//Should be attached to a collider just outside the trigger point collider
//Just disable thecameras confinner at an specific gameobject. It there was only to change them, you
//should use a TriggerPoint
public class TriggerExitPerspectivePartialBounds : MonoBehaviour 
{
	public PartialRotatableBounds partialBounds;
	#region Implementation
	void Awake()
	{
	}
	#endregion

	/// <summary>
	/// Fires on enter of a collider placed outside the entry trigger, undoing what
	/// TriggerEnterPerspectivePartialBounds applied through Use.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{		
		IIdentificable identificable = other.GetComponent<IIdentificable>();
		if(identificable!=null)
		{
			//Only affect the current minion
			if(Singleton<MinionManager>.Instance.AmICurrent(identificable.ID))
			{	
				partialBounds.Dismiss();
			}
		}
	}
	

}
