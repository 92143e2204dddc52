/*
 * Clicking the attached object calls UnlockAllLevels on the DataManager singleton, with no
 * confirmation step.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UnlockLevelsButton : MonoBehaviour, IPointerClickHandler
{
	#region IPointerClickHandler implementation

	public void OnPointerClick (PointerEventData eventData)
	{
        Singleton<DataManager>.Instance.UnlockAllLevels();
	}

	#endregion
}
