/*
 * Clicking the attached object saves player data through the DataManager singleton, without a
 * click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SaveDataButton : MonoBehaviour, IPointerClickHandler
{
	#region IPointerClickHandler implementation

	public void OnPointerClick (PointerEventData eventData)
	{
        Singleton<DataManager>.Instance.Save();
	}

	#endregion

}
