/*
 * On each enable, freezes the rotater panel through FreezeManager, then disables itself.
 */
using UnityEngine;

public class HideWheelOnEnable : MonoBehaviour
{
	private void OnEnable()
	{
		FreezeManager.Instance.SetRotaterPanelFreezeState(true);
		enabled = false;
	}
}
