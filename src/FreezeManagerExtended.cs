/*
 * Holds the menu button and its own GraphicRaycaster so FreezeManager can freeze them; a frozen
 * menu button is simply not interactable.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreezeManagerExtended : Singleton<FreezeManagerExtended> 
{
	private GraphicRaycaster graphicRaycaster;
	public Button menuButton;

	void Awake ()
	{
		graphicRaycaster = GetComponent<GraphicRaycaster>();
		CacheSingleton(this);
	}

	/// <summary>
	/// Reads interactable directly, so it also reflects changes made elsewhere.
	/// </summary>
	public bool IsMenuButtonFrozen { get { return !menuButton.interactable; } }

	public void SetMenuButtonFreezeState(bool isFrozen)
	{
		menuButton.interactable = !isFrozen;
	}

	public void SetGraphicRaycasterState(bool state)
	{
		graphicRaycaster.enabled = state;
	}
}
