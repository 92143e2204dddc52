/*
 * Clicking the attached object loads player data through the DataManager singleton.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadDataButton : MonoBehaviour, IPointerClickHandler
{
	#region IPointerClickHandler implementation

	public void OnPointerClick (PointerEventData eventData)
	{
        Singleton<DataManager>.Instance.Load();
	}

	#endregion

}
