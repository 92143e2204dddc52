/*
 * A singleton canvas for a level's scripted sequence that plays a legacy animation, shows
 * localized subtitles by index and toggles a blocking image. Enabling the component turns on the
 * canvas, scaler and raycaster. Disabling it turns those and the blocking screen off.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class DarkStreetLevelCanvas : Singleton<DarkStreetLevelCanvas> {

    private Animation legacyAnimation;
    public string[] subtitleKeys;

    private Canvas canvas;
    private CanvasScaler canvasScaler;
    private GraphicRaycaster graphicsRaycaster;

    public Image blockingScreen;
    public Text text;

    void Awake() {
        canvas = GetComponent<Canvas>();
        canvasScaler = GetComponent<CanvasScaler>();
        graphicsRaycaster = GetComponent<GraphicRaycaster>();
        legacyAnimation = GetComponent<Animation>();
        
        CacheSingleton(this);
    }

    void OnEnable() {
        canvas.enabled = true;
        canvasScaler.enabled = true;
        graphicsRaycaster.enabled = true;
    }

    void OnDisable() {
        // Each reference is checked because OnDisable can run while the scene is unloading, when
        // Unity objects may already be destroyed.
        if (canvas != null) {
            canvas.enabled = false;
        }

        if (canvasScaler != null) {
            canvasScaler.enabled = false;
        }

        if (graphicsRaycaster != null) {
            graphicsRaycaster.enabled = false;
        }

        if (blockingScreen != null) {
            blockingScreen.enabled = false;
        }

    }

    public void PlayAnimation() {
        // Calling this again while the animation is playing does not restart it.
        if (!legacyAnimation.isPlaying) {
            legacyAnimation.Play();
        }
    }

    public void SetSubtitle(int index) {
        // A missing key list or an out-of-range index blanks the text but leaves its enabled state
        // as it was, unlike ClearSubtitle.
        if (subtitleKeys == null || index >= subtitleKeys.Length || index < 0) {
            text.text = null;
            return;
        }

        text.enabled = true;

        text.text = LanguageManager.Instance.GetTextValue(subtitleKeys[index]);
    }

    public void ClearSubtitle() {
        text.text = null;
        text.enabled = false;
    }

    public void SetBlockingScreenState(bool state) {
        if (blockingScreen != null) {
            blockingScreen.enabled = state;
        }
    }
}
