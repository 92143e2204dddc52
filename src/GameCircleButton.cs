/*
 * Opens the GameCircle overlay when pressed, but only when AndroidManager reports an Amazon build.
 * On any other build, Start disables the component and the button and stops it from catching
 * raycasts. A press plays the UI sound and starts a coroutine that waits 0.2 seconds before
 * showing the overlay. The running flag stops further presses from starting a second overlay until
 * the first one has been shown.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class GameCircleButton : MonoBehaviour, IPointerDownHandler
{
    private Button button;
    private CanvasGroup canvasGroup;
    private bool isCouroutineRunning;


    private void Awake()
    {
        button = GetComponent<Button>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    private void Start()
    {
        if (!Singleton<AndroidManager>.Instance.IsAmazonBuild)
        {
            enabled = false;
            button.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
    }

    private void OnDestroy()
    {
    }

    private IEnumerator ShowOverlayAfterSeconds(float delay)
    {
        isCouroutineRunning = true;

        yield return Yielders.GetRealTime(delay);
        AGSClient.ShowGameCircleOverlay();

        isCouroutineRunning = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // IsInteractable also respects parent CanvasGroups, so presses on a button that is greyed
        // out that way are ignored too.
        if (!button.IsInteractable())
        {
            return;
        }

        if (!isCouroutineRunning)
        {
            Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();
            StartCoroutine(ShowOverlayAfterSeconds(0.2f));
        }
    }
}
