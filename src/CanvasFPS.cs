/*
 * A singleton FPS display canvas that is shown or hidden as a whole: the canvas, its scaler and
 * the MonoBehaviours cached in Awake are switched together.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasFPS : Singleton<CanvasFPS>, IHideable {

    private Canvas canvas;
    private CanvasScaler canvasScaler;

	void Awake () {
        Singleton<CanvasFPS>.CacheSingleton(this);
        CacheMonoBehaviours();
        canvas = GetComponent<Canvas>();
        canvasScaler = GetComponent<CanvasScaler>();
    }

    public void Show() {
        canvas.enabled = true;
        canvasScaler.enabled = true;
        EnableMonoBehaviours();
    }

    public void Hide() {
        canvas.enabled = false;
        canvasScaler.enabled = false;
        DisableMonoBehaviours();
    }


}
