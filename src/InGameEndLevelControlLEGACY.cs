/*
 * End-of-level panel. Each time it is enabled, it shows itself through ScalePanel and waits until
 * ScalePanel reports it visible. It then counts the best and current level times up from zero over
 * textCounterTime, and only then makes its controls interactive. Disabling it hides and
 * deactivates the panel, hides the active star images and stops its coroutines, so the next enable
 * starts the sequence fresh.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class InGameEndLevelControlLEGACY : Singleton<InGameEndLevelControlLEGACY>, IToggleableCanvasGroup, IInteractibleCanvasGroup {

    ScalePanel scalePanel;

    CanvasGroup canvasGroup;

    public Text bestTimeText;

    public Text currentTimeText;
    public float textCounterTime;
    public float textCounterStart;

    public GameObject star0;
    public GameObject star1;
    public GameObject star2;

    /// <summary>
    /// Reused every frame to build both time strings.
    /// </summary>
    StringBuilder stringBuilder = new StringBuilder(4);

    void Awake(){
        CacheSingleton(this);
        scalePanel = GetComponent<ScalePanel>();
        canvasGroup = GetComponent<CanvasGroup>();
	}

	void OnEnable () {
        StartCoroutine(FSM());
    }

    void OnDisable(){
        // The Unity null check on this skips the panel calls once the object is destroyed.
        if(this){
            HideCanvasGroup();
            DeactivateCanvasGroup();
        }
        // Only stars active in the hierarchy have their Image turned off.
        if(star0.gameObject.activeInHierarchy) HideStar(star0);
        if(star1.gameObject.activeInHierarchy) HideStar(star1);
        if(star2.gameObject.activeInHierarchy) HideStar(star2);
        StopAllCoroutines();
    }

    IEnumerator FSM(){
        ShowCanvasGroup();
        while(!scalePanel.IsVisible)yield return null;
        // Waiting for the count keeps the panel's buttons inactive until the numbers settle.
        yield return StartCoroutine(TimeCount());
        ActivateCanvasGroup();
    }

    IEnumerator TimeCount(){
        float cnt = 0;
        stringBuilder.Length = 0;
        while(cnt < textCounterTime){
            cnt += Time.unscaledDeltaTime;
            // Lerp clamps its ratio, so the last frame, where cnt passes textCounterTime, shows
            // the exact time. With textCounterTime 1, cnt 0.5 and levelTime 30, the display reads
            // 15.
            float bestTimeFloat = Mathf.Lerp(0, GameplayManager.Instance.bestLevelTime, cnt / textCounterTime);
            float currentTimeFloat = Mathf.Lerp(0, GameplayManager.Instance.levelTime, cnt / textCounterTime);

            stringBuilder.Insert(0, bestTimeFloat);
            // Truncating to five characters keeps only the leading part of the formatted float.
            // For example, 12.3456 shows as "12.34"; a shorter one, such as 5, shows whole.
            stringBuilder.Length = Mathf.Min(stringBuilder.Length, 5);
            bestTimeText.text = stringBuilder.ToString();
            // This clears the builder before the next value is inserted.
            stringBuilder.Remove(0, stringBuilder.Length);

            stringBuilder.Insert(0, currentTimeFloat);
            stringBuilder.Length = Mathf.Min(stringBuilder.Length, 5);
            currentTimeText.text = stringBuilder.ToString();
            stringBuilder.Remove(0, stringBuilder.Length);
            yield return null;
        }
    }

    /// <summary>
    /// The Animation is enabled only while it plays and is turned off again once it finishes.
    /// </summary>
    IEnumerator ShowStar(GameObject star){
        Animation animation = star.GetComponent<Animation>();
        animation.enabled = true;
        animation.Play();
        while (animation.isPlaying){
            yield return null;
        }
        animation.enabled = false;
    }

    void HideStar(GameObject star){
        star.GetComponent<Image>().enabled = false;
    }

    public void ToggleCanvasGroup(){
    }

    [ContextMenu("Show")]
    public void ShowCanvasGroup(){
        // Without a CanvasGroup from Awake, showing and hiding do nothing.
        if(!canvasGroup)return;
        if(scalePanel != null){
            scalePanel.Show();
        }
    }

    [ContextMenu("Hide")]
    public void HideCanvasGroup(){
        if(!canvasGroup)return;
        if(scalePanel != null){
            scalePanel.Hide();
        }
    }

    public void ActivateCanvasGroup(){
        canvasGroup.blocksRaycasts = true;
        canvasGroup.interactable = true;
    }

    public void DeactivateCanvasGroup(){
        canvasGroup.blocksRaycasts = false;
        canvasGroup.interactable = false;
    }
}
