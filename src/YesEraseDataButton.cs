/*
 * Confirm button of an erase-data dialog. A click erases all data through DataManager and hides
 * the confirmation panel. When write-storage permission is granted, it also fires the main panel's
 * ForcePlay trigger and opens the data-erased panel after a delay. Awake caches the singleton and
 * the Button whose interactable flag gates clicks. ExternalErase runs only the panel transition,
 * with no delay and no erasing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class YesEraseDataButton : Singleton<YesEraseDataButton>, IPointerClickHandler
{
    Button button;
    public CanvasGroup confirmErasePanel;
    public Animator confirmErasePanelAnimator;
    public CanvasGroup dataErasedPanel;
    public Animator dataErasedPanelAnimator;
    public Animator mainPanelAnimator;
    public float delayUntilNextPanel = 0.3f;

    private void Awake()
    {
        CacheSingleton(this);
        button = GetComponent<Button>();
    }

    IEnumerator ShowNextPanelAfterSeconds(float delay)
    {
        // The coroutine waits delay seconds through Yielders.GetRealTime. Only then is the erased
        // panel made clickable and its animator Enabled flag set.
        yield return Yielders.GetRealTime(delay);
        dataErasedPanel.interactable = true;
        dataErasedPanel.blocksRaycasts = true;
        dataErasedPanelAnimator.SetBool(AnimatorHash.Enabled, true);
    }

    #region IPointerClickHandler implementation

    public void OnPointerClick(PointerEventData eventData)
    {
        // The pointer handler is called whatever the Button's state, so clicks are ignored here
        // while the Button is not interactable.
        if (!button.interactable) return;
        // Without WRITE_EXTERNAL_STORAGE, data is still erased and the confirmation panel hidden,
        // but the main panel trigger and the data-erased panel are skipped.
        if(!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();
            Singleton<DataManager>.Instance.EraseAllData();
            confirmErasePanel.interactable = false;
            confirmErasePanel.blocksRaycasts = false;
            confirmErasePanelAnimator.SetBool(AnimatorHash.Enabled, false);
        }
        else
        {
            Singleton<UIAudioManager>.Instance.PlayUserInterfaceButton();
            Singleton<DataManager>.Instance.EraseAllData();
            confirmErasePanel.interactable = false;
            confirmErasePanel.blocksRaycasts = false;
            confirmErasePanelAnimator.SetBool(AnimatorHash.Enabled, false);
            mainPanelAnimator.SetTrigger(AnimatorHash.ForcePlay);
            // With the default 0.3, the data-erased panel opens 0.3 s after the main panel's
            // ForcePlay trigger.
            StartCoroutine(ShowNextPanelAfterSeconds(delayUntilNextPanel));
        }
            
    }

    public void ExternalErase()
    {
        mainPanelAnimator.SetTrigger(AnimatorHash.ForcePlay);
        StartCoroutine(ShowNextPanelAfterSeconds(0));
    }
    #endregion

}
