/*
 * Freezes or unfreezes the HUD's input pieces: dock, whichever joysticks exist, the three ninja
 * enable areas and two containers, the action button, the menu button, the rotater panel animator
 * and both graphic raycasters. FreezeAll and UnfreezeAll call the same setters with opposite
 * values, so anything added to one belongs in the other. The Debug methods touch only the rotater
 * panel, menu button and dock, leaving input on the other pieces as it is. The menu button and
 * second raycaster are reached through FreezeManagerExtended.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreezeManager : Singleton<FreezeManager> 
{
	public Image enableArea0;
	public Image enableArea1;
	public Image enableArea2;
	public Image container0;
	public Image container1;
	public Button menuButton;
	public Animator rotaterPanel;
	public GraphicRaycaster graphicRaycaster;
	private Canvas canvas;
	private CanvasScaler canvasScaler;

	void Awake ()
	{
		canvas = GetComponent<Canvas>();
		canvasScaler = GetComponent<CanvasScaler>();
		CacheSingleton(this);
	}

	public void SetActionButtonFrozenState(bool isFrozen)
	{
		Singleton<ActionButtonManager>.Instance.Frozen = isFrozen;
	}

	/// <summary>
	/// IDs 0 to 2 map to the enable areas; any other ID changes nothing.
	/// </summary>
	public void SetNinjaFrozenState(int id, bool isFrozen)
	{
		switch (id)
		{
		case 0:
			// An Image with raycastTarget off no longer receives pointer events.
			enableArea0.raycastTarget = !isFrozen;
			break;
		case 1:
			enableArea1.raycastTarget = !isFrozen;
			break;
		case 2:
			enableArea2.raycastTarget = !isFrozen;
			break;
		}
	}

	/// <summary>
	/// Unlike SetNinjaFrozenState, this also covers both container images.
	/// </summary>
	public void SetNinjasFreezeState(bool isFrozen)
	{
		enableArea0.raycastTarget = !isFrozen;
		enableArea1.raycastTarget = !isFrozen;
		enableArea2.raycastTarget = !isFrozen;
		container0.raycastTarget = !isFrozen;
		container1.raycastTarget = !isFrozen;
	}

	/// <summary>
	/// Each joystick type is set only if its singleton exists, so a scene may hold any mix of them.
	/// </summary>
	public void SetJoystickFreezeState(bool isFrozen)
	{
		if (Singleton<FixedJoystick>.Exists)
		{
			Singleton<FixedJoystick>.Instance.Frozen = isFrozen;
		}

		if (Singleton<FloatingJoystick>.Exists)
		{
			Singleton<FloatingJoystick>.Instance.Frozen = isFrozen;
		}

		if (Singleton<FreeFormJoystick>.Exists)
		{
			Singleton<FreeFormJoystick>.Instance.Frozen = isFrozen;
		}
	}

	public void SetRotaterPanelFreezeState (bool isFrozen)
	{
		// The animator's Enabled flag is the inverse of the frozen state.
		rotaterPanel.SetBool(AnimatorHash.Enabled, !isFrozen);
	}

	/// <summary>
	/// Checks the Showing state on animator layer 0.
	/// </summary>
	public bool IsRotaterPanelFullyVisible ()
	{
		return rotaterPanel.IsAnimationComplete(AnimatorHash.Showing, 0);
	}

	public void FreezeAll()
	{
		Singleton<DockManager>.Instance.SetDockState(false);
		SetJoystickFreezeState(true);
		SetNinjasFreezeState(true);
		SetActionButtonFrozenState(true);
		Singleton<FreezeManagerExtended>.Instance.SetMenuButtonFreezeState(true);
		SetRotaterPanelFreezeState(true);
		// Both raycasters go off, this canvas's and FreezeManagerExtended's, so neither canvas
		// takes pointer input.
		graphicRaycaster.enabled = false;
		Singleton<FreezeManagerExtended>.Instance.SetGraphicRaycasterState(false);
	}

	public void UnfreezeAll()
	{
		Singleton<DockManager>.Instance.SetDockState(true);
		SetJoystickFreezeState(false);
		SetNinjasFreezeState(false);
		SetActionButtonFrozenState(false);
		Singleton<FreezeManagerExtended>.Instance.SetMenuButtonFreezeState(false);
		SetRotaterPanelFreezeState(false);
		graphicRaycaster.enabled = true;
		Singleton<FreezeManagerExtended>.Instance.SetGraphicRaycasterState(true);
	}

	/// <summary>
	/// Turns the canvas and scaler back on but leaves the raycaster to UnfreezeAll.
	/// </summary>
	public void ShowHUD()
	{
		canvas.enabled = true;
		canvasScaler.enabled = true;
	}

	public void DebugHideHUD()
	{
		SetRotaterPanelFreezeState(true);
		Singleton<FreezeManagerExtended>.Instance.SetMenuButtonFreezeState(true);
		Singleton<DockManager>.Instance.SetDockState(false);
	}

	public void DebugShowHUD()
	{
		SetRotaterPanelFreezeState(false);
		Singleton<FreezeManagerExtended>.Instance.SetMenuButtonFreezeState(false);
		Singleton<DockManager>.Instance.SetDockState(true);
	}
}
