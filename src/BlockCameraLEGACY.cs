/*
 * A full-screen blocking overlay singleton that starts fully opaque with its loading animation and
 * graphics showing. It fades in or out through a sibling IFadeableAlpha component. Callers read
 * the blocking state from the CanvasGroup alpha and switch the loading image separately from the
 * fade.
 */
using UnityEngine;

public class BlockCameraLEGACY : Singleton<BlockCameraLEGACY>, IHideable, ILoadingImage {
    private IFadeableAlpha iFadeableAlpha;
    private CanvasGroup canvasGroup;
    private Canvas canvas;
    private Animation animationComponent;

    public UnityEngine.UI.Graphic[] graphics;

    private CanvasGroup childCanvasGroup;

    public bool IsBlocking {
        // Any alpha above a tiny epsilon counts, so a fade that is still running keeps blocking.
        get { return canvasGroup.alpha > 1e-06f; }
    }

    public bool IsCompletelyBlocking {
        get { return canvasGroup.alpha > 0.99f; }
    }

    void Awake () {
        CacheSingleton(this);
        iFadeableAlpha = GetComponent<IFadeableAlpha>();

        canvasGroup = GetComponent<CanvasGroup>();
        canvas = GetComponent<Canvas>();

        animationComponent = GetComponentInChildren<Animation>();
    }

    void Start() {
        // Start forces full opacity so the first frames are covered before any fade begins.
        canvasGroup.alpha = 1.0f;
        canvas.enabled = true;

        Instance.ShowLoadingImage();
    }

    public void Show() {
        iFadeableAlpha.FadeIn();
    }

    public void Hide() {
        iFadeableAlpha.FadeOut();
    }

    public void ShowLoadingImage() {
        animationComponent.enabled = true;
        for (int i = 0; i < graphics.Length; i++) {
            graphics[i].enabled = true;
        }
    }

    public void HideLoadingImage() {
        animationComponent.enabled = false;
        for (int i = 0; i < graphics.Length; i++) {
            graphics[i].enabled = false;
        }
    }
}
