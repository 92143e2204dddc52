/*
 * Skips the current story scene once the pointer has been held on this control for time seconds. A
 * press shows the renderers, fades the canvas in and starts counting, with the radial fill showing
 * progress. A release fades it out and stops counting. When the count is reached, the component
 * disables itself, and OnDisable sees its flag, asks StoryScene to skip, then fades out in a
 * coroutine because Update no longer runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HoldToSkip : Singleton<HoldToSkip>, IPointerDownHandler, IPointerUpHandler {

    public RectTransform handle;

    public UIBehaviour[] renderers;

    public Image radial;

    bool count;

    public float time = 2;

    float cnt;

    public float fadeSpeed = 4;

    bool disableByMe;

    public CanvasGroup canvasGroup;
    float targetAlpha;

    void Awake(){
        CacheSingleton(this);
        // The control starts hidden and transparent until the first press.
        for(int i = 0; i < renderers.Length; i++) renderers[i].enabled = false;
        canvasGroup.alpha = 0;
    }

    void OnEnable () {
        // Clearing the flag means a disable from elsewhere does not skip.
        disableByMe = false;
    }
    void Update () {
        canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, targetAlpha, fadeSpeed * Time.deltaTime);

        if(!count)return;
        cnt += Time.deltaTime;

        // With time 2, one second of holding fills half the radial.
        radial.fillAmount = cnt / time;

        if(cnt >= time){
            disableByMe = true;
            enabled = false;
        }
    }

    void OnDisable () {
        count = false;

        // Only a completed hold triggers a skip; any other disable just hides the control.
        if(StoryScene.ExistsNoSearch && disableByMe){
            StoryScene.Instance.Skip();
        }
        disableByMe = false;

        // Unity cannot run a coroutine on an inactive object, hence the guard.
        if(gameObject != null && gameObject.activeInHierarchy)StartCoroutine(FadeOutCanvasGroup());
    }

    IEnumerator FadeOutCanvasGroup(){
        while(true){
            if(canvasGroup == null) break;
            canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, 0, fadeSpeed * Time.deltaTime);
            if(canvasGroup.alpha <= 0.01f) break;
            yield return null;
        }

        for(int i = 0; i < renderers.Length; i++){
            if(renderers[i] != null)
                renderers[i].enabled = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData){
        // Presses are ignored while a loading screen blocks.
        if(LoadingScreen.ExistsNoSearch && LoadingScreen.Instance.IsBlocking)return;

        targetAlpha = 1;
        count = true;
        cnt = 0;
        radial.fillAmount = 0;

        for(int i = 0; i < renderers.Length; i++) renderers[i].enabled = true;
    }

    public void OnPointerUp(PointerEventData eventData){
        targetAlpha = 0;

        count = false;
    }
}
