/*
 * Reward popup that is visible only while this component is enabled. Enabling turns on the canvas
 * and scaler and plays the legacy animation, and Update disables the component once the animation
 * stops, which turns the canvas back off.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardElementUI : Singleton<RewardElementUI>, IHideable
{
    private Canvas canvas;

    private CanvasScaler canvasScaler;

    private Animation legacyAnimator;

    private void Awake()
    {
        Singleton<RewardElementUI>.CacheSingleton(this);
        this.canvas = base.GetComponent<Canvas>();
        this.canvasScaler = base.GetComponent<CanvasScaler>();
        this.legacyAnimator = base.GetComponent<Animation>();
    }

    private void OnEnable()
    {
        this.canvas.enabled = true;
        this.canvasScaler.enabled = true;
        this.legacyAnimator.Play();
    }

    private void Update()
    {
        if (!this.legacyAnimator.isPlaying)
        {
            base.enabled = false;
        }
    }

    /// <summary>
    /// These Unity null checks skip components that are missing or already destroyed, as can happen
    /// during teardown.
    /// </summary>
    private void OnDisable()
    {
        if (this.canvas != null)
        {
            this.canvas.enabled = false;
        }
        if (this.canvasScaler != null)
        {
            this.canvasScaler.enabled = false;
        }
    }

    public void Show()
    {
        base.enabled = true;
    }

    public void Hide()
    {
        base.enabled = false;
    }
}
