/*
 * Plays an interface sound on pointer down, but Start switches the button off: the component is
 * disabled, the Button made non-interactable and raycasts no longer blocked, and this class never
 * turns them back on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class ShowLeaderboardsButton : MonoBehaviour, IPointerDownHandler
{
	private Button button;
	private CanvasGroup canvasGroup;

	public CanvasGroup notAuthPanel;
	public Animator notAuthAnimator;


	private void Awake()
	{
		this.button = GetComponent<Button>();
		this.canvasGroup = GetComponent<CanvasGroup>();
	}

	private void Start()
	{
		this.enabled = false;
		button.interactable = false;
		canvasGroup.blocksRaycasts = false;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!button.IsInteractable())
		{
			return;
		}
		Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();
	}
}
