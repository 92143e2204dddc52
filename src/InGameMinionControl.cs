/*
 * Shows and hides the minion control panel by fading it through an IFadeableAlpha on the same
 * object, with CanvasGroup.blocksRaycasts serving as the record of whether it is shown. Toggling
 * first activates the object if it is inactive, then flips that state and fades to match. Activate
 * and Deactivate change interactable and raycast blocking without fading.
 */
using UnityEngine;

public class InGameMinionControl : Singleton<InGameMinionControl>, IToggleableCanvasGroup, IInteractibleCanvasGroup{

    GameObject go;

    IFadeableAlpha iFadeableAlpha;
    CanvasGroup canvasGroup;

    void Awake(){
        CacheSingleton(this);
        go = gameObject;
        // The fade component is optional; without it, only raycast blocking changes.
        iFadeableAlpha = go.GetComponent<IFadeableAlpha>();
        canvasGroup = GetComponent<CanvasGroup>();
    }

    public void ToggleCanvasGroup(){
        if(!go.activeSelf){
            go.SetActive(true);
        }

        if(!canvasGroup) return;
        // Because blocksRaycasts doubles as the shown state, Activate and Deactivate also change
        // what the next toggle does: after Deactivate, a toggle fades in.
        canvasGroup.blocksRaycasts = !canvasGroup.blocksRaycasts;
        if(canvasGroup.blocksRaycasts){
            if(iFadeableAlpha != null){
                iFadeableAlpha.FadeIn();
            }
        } else {
            if(iFadeableAlpha != null){
                iFadeableAlpha.FadeOut();
            }
        }
    }

    public void ShowCanvasGroup(){
        if(!canvasGroup) return;
        canvasGroup.blocksRaycasts = true;
        if(iFadeableAlpha != null){
            iFadeableAlpha.FadeIn();
        }
    }

    public void HideCanvasGroup(){
        if(!canvasGroup) return;
        canvasGroup.blocksRaycasts = false;
        if(iFadeableAlpha != null){
            iFadeableAlpha.FadeOut();
        }
    }

    public void ActivateCanvasGroup(){
        if(!canvasGroup) return;
        canvasGroup.interactable = true;
        canvasGroup.blocksRaycasts = true;
    }

    public void DeactivateCanvasGroup(){
        if(!canvasGroup) return;
        canvasGroup.interactable = false;
        canvasGroup.blocksRaycasts = false;
    }
}
