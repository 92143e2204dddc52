/*
 * A UI dock entry that, on pointer down, can play a button sound and then asks TutorialManager to
 * show the tutorial stored in id. Show and Hide switch the component's enabled flag, and OnEnable
 * and OnDisable copy that flag onto the button's interactable state. Highlighting switches a
 * separate highLight button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DockStickyTutorial : MonoBehaviour, IIdentificable, IPointerDownHandler, IHideable, IHighlightable, ISprite, IPosition {

	public RectTransform rectTransform;
	public Button button;
	public Image image;

	public int id;

	public Button highLight;

	public bool playButtonSound;

	#region IIdentificable implementation

	public int ID {
		set {
			id = value;
		}
		get {
			return id;
		}
	}

	#endregion

	#region IPosition
	
	public Vector3 Position {
		get {
			return rectTransform.position;
		}
	}
	
	#endregion

	void Awake ()
	{

	}

	void OnEnable ()
	{
		button.interactable = true;
	}

	void OnDisable ()
	{
		button.interactable = false;
	}

	/// <summary>
	/// The sound plays only when playButtonSound is set. The tutorial request is always made,
	/// whatever that flag is.
	/// </summary>
	public void OnPointerDown (PointerEventData eventData)
	{
		if(playButtonSound){
			Singleton<UIAudioManager>.Instance.PlayActionButtonDown ();
		}

		Singleton<TutorialManager>.Instance.ShowTutorial(id);
	}

	#region IHideable implementation

	/// <summary>
	/// Setting enabled lets Unity call OnEnable, which makes the button interactable. Hide does the
	/// reverse through OnDisable.
	/// </summary>
	public void Show ()
	{
		enabled = true;
	}

	public void Hide ()
	{
		enabled = false;
	}

	#endregion

	#region IHighlightable implementation

	public void EnableHighlight ()
	{
		highLight.interactable = true;
	}

	public void DisableHighlight ()
	{
		highLight.interactable = false;
	}

	#endregion

	#region ISprite implementation

	public void SetSprite (Sprite sprite)
	{
		image.sprite = sprite;
	}

	#endregion
}
