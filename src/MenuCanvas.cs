/*
 * Shows, hides or toggles a menu canvas group and its scale panel, and fills its sliders and
 * toggles from saved player data. Awake registers the singleton and caches the CanvasGroup and
 * ScalePanel from this object, so every other method relies on it having run first. The canvas
 * group's blocksRaycasts flag is the shared state: Toggle flips it, Show and Hide force it, and
 * interactable is set to match it in all three.
 */
using UnityEngine;
using UnityEngine.UI;


public class MenuCanvas : Singleton<MenuCanvas>, IToggleableCanvasGroup
{
	private GameObject go;
	private CanvasGroup canvasGroup;
	private ScalePanel scalePanel;

	public Slider sfx;
	public Slider music;

	public Toggle powerSavingMode;
	public Toggle visibleJoystick;

	public Animator restartOnClickButton;
	public Animator loadMenuButton;


	void Awake()
	{
		CacheSingleton(this);

		go = gameObject;

		canvasGroup = GetComponent<CanvasGroup>();
		scalePanel = GetComponent<ScalePanel>();
	}


	/// <summary>
	/// Fires the Normal trigger only on button animators that are assigned and pass IsHealthy; an
	/// unassigned or failing one is skipped without error.
	/// </summary>
	private void ResetButtons()
	{
		if (restartOnClickButton != null)
		{
			if (AnimatorExtensions.IsHealthy(restartOnClickButton))
			{
				restartOnClickButton.SetTrigger(AnimatorHash.Normal);
			}
		}
		if (loadMenuButton != null)
		{
			if (AnimatorExtensions.IsHealthy(loadMenuButton))
			{
				loadMenuButton.SetTrigger(AnimatorHash.Normal);
			}
		}
	}

	[ContextMenu("Toggle")]
	public void ToggleCanvasGroup()
	{
		// An inactive object is activated first so the panel can appear; this method never
		// deactivates it again.
		if (!go.activeSelf)
		{
			go.SetActive(true);
		}

		// Comparing with false uses Unity's object-to-bool conversion, so a missing or destroyed
		// CanvasGroup ends the call.
		if (canvasGroup == false)
		{
			return;
		}

		// Flipping blocksRaycasts is the toggle itself; interactable follows it, and the panel then
		// shows or hides to match.
		canvasGroup.blocksRaycasts = !canvasGroup.blocksRaycasts;
		canvasGroup.interactable = canvasGroup.blocksRaycasts;

		if (canvasGroup.blocksRaycasts)
		{
			if (scalePanel != null)
			{
				scalePanel.Show();
			}
		}
		else
		{
			if (scalePanel != null)
			{
				scalePanel.Hide();
			}
		}
	}

	[ContextMenu("Show")]
	public void ShowCanvasGroup()
	{
		if (canvasGroup == false)
		{
			return;
		}

		if (scalePanel != null)
		{
			scalePanel.Show();
			scalePanel.Interactable = true;
		}

		// The open sound plays only when the group is nearly transparent (alpha at most 0.1), so
		// showing an already visible menu stays silent.
		if (canvasGroup.alpha <= 0.1f)
		{
			Singleton<UIAudioManager>.Instance.PlayOpenWindow();
		}

		canvasGroup.blocksRaycasts = true;
		canvasGroup.interactable = true;
	}

	[ContextMenu("Hide")]
	public void HideCanvasGroup()
	{
		if (canvasGroup == false)
		{
			return;
		}

		if (scalePanel != null)
		{
			scalePanel.Hide();
			scalePanel.Interactable = false;
		}

		// Mirrors Show: the close sound plays only from a nearly opaque group (alpha at least
		// 0.9).
		if (canvasGroup.alpha >= 0.9f)
		{
			Singleton<UIAudioManager>.Instance.PlayCloseWindow();
		}

		canvasGroup.blocksRaycasts = false;
		canvasGroup.interactable = false;
	}

	public void SetInitials()
	{
		sfx.value = DataManager.Instance.inGamePlayerData.sfxVolume;
		music.value = DataManager.Instance.inGamePlayerData.musicVolume;

		// Toggles are assigned only when they differ from the saved flags, since assigning isOn
		// can raise onValueChanged and the toggle handlers write back into the same data.
		if (powerSavingMode.isOn != DataManager.Instance.inGamePlayerData.powerSavingMode)
		{
			powerSavingMode.isOn = DataManager.Instance.inGamePlayerData.powerSavingMode;
		}
		if (visibleJoystick.isOn != DataManager.Instance.inGamePlayerData.visibleJoystick)
		{
			visibleJoystick.isOn = DataManager.Instance.inGamePlayerData.visibleJoystick;
		}
	}
}
