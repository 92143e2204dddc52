/*
 * A level-select button: a click on an interactable Button plays a sound and asks MenuManager to
 * load the level stored in id. Other callers drive it through its interfaces to glow, show or
 * hide, allow clicks and set the level name.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class SelectLevelButtonMenu : MonoBehaviour, IIdentificable, IPointerClickHandler, IHighlightable, IHideable, IClickable, ITextField
{
	private Button button;
	private Image baseImage;

	public Image glow;

	public Text levelNumber;
	public Text levelName;

	public int id;

	public int ID { get { return id; } set { id = value; } }


	void Awake()
	{
		this.button = GetComponent<Button>();
		this.baseImage = GetComponent<Image>();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// A disabled button swallows the click: no sound plays and no level loads.
		if (button.interactable)
		{
			Singleton<UIAudioManager>.Instance.PlayLevelButton();
			Singleton<MenuManager>.Instance.LoadLevel(id);
		}
		else
		{
		}
	}

	public void EnableHighlight()
	{
		glow.enabled = true;
	}

	public void DisableHighlight()
	{
		glow.enabled = false;
	}

	public void Show()
	{
		baseImage.enabled = true;
		levelNumber.enabled = true;
		// The name text is switched off in both Show and Hide, so SetText changes its content but
		// never makes it visible.
		levelName.enabled = false;
	}

	public void Hide()
	{
		baseImage.enabled = false;
		levelNumber.enabled = false;
		levelName.enabled = false;
	}

	public void SetClickable(bool state)
	{
		button.interactable = state;
	}

	public void SetText(string str)
	{
		levelName.text = str;
	}
}
