/*
 * Shows or hides a debug canvas by switching the Canvas together with its CanvasScaler and
 * GraphicRaycaster, so a hidden canvas neither draws nor takes clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameDebugControl : Singleton<InGameDebugControl>, IToggleableCanvasGroup {
    GraphicRaycaster graphicRaycaster;
    CanvasScaler canvasScaler;
    Canvas canvas;

    void Awake(){
        CacheSingleton(this);
        canvas = GetComponent<Canvas>();
        canvasScaler = GetComponent<CanvasScaler>();
        graphicRaycaster = GetComponent<GraphicRaycaster>();
    }

    public void ToggleCanvasGroup(){
        // The scaler and raycaster read canvas.enabled before it flips, so all three end in the
        // same new state; flipping the canvas first would leave the other two opposite to it.
        graphicRaycaster.enabled = !canvas.enabled;
        canvasScaler.enabled = !canvas.enabled;
        canvas.enabled = !canvas.enabled;
    }

    public void ShowCanvasGroup(){
        canvas.enabled = true;
        graphicRaycaster.enabled = true;
        canvasScaler.enabled = true;
    }

    public void HideCanvasGroup(){
        canvas.enabled = false;
        graphicRaycaster.enabled = false;
        canvasScaler.enabled = false;
    }
}
