/*
 * Drives the loading overlay. Show queues the show animation and starts a timer, and Hide queues
 * the hide animation. A hide is held back until TipManager's showTime has passed, unless there is
 * no tip to read. Until then Hide only records a request, and Update carries it out once the timer
 * reaches showTime. After hiding, the component disables itself. IsBlocking and
 * IsCompletelyBlocking read the block image's alpha, so callers can tell whether the screen is
 * partly or fully covered.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : Singleton<LoadingScreen>, IHideable
{
    [Header("References")]
    public Image block;
    public Camera loadCamera;
    public Animation blockAnimation;

    [Header("Animations")]
    public AnimationClip showLoadingNinja;
    public AnimationClip hideLoadingNinja;

    [Header("Behaviour")]
    private float showTimeCnt;
    private bool hideRequest;
    private bool isShowing;


    public bool IsBlocking
    {
        get { return block.color.a >= 0.005f; }
    }

    public bool IsCompletelyBlocking
    {
        get
        {
            // An image that is already opaque does not count while the animation still runs, so
            // callers wait for the clip to settle.
            return block.color.a >= 0.995f &&
                !blockAnimation.isPlaying;
        }
    }

    private void Awake()
    {
        CacheSingleton(this);
    }

    private void Update()
    {
        if (showTimeCnt < Singleton<TipManager>.Instance.showTime)
        {
            showTimeCnt += Time.deltaTime;
        }
        else if (hideRequest)
        {
            HideAndReset();
        }
    }

    private void HideAndReset()
    {
        blockAnimation.clip = hideLoadingNinja;
        // PlayQueued starts the hide clip only after the current show clip ends, so a quick hide
        // never cuts the show animation short.
        blockAnimation.PlayQueued(hideLoadingNinja.name);

        isShowing = false;
        hideRequest = false;
        // Disabling stops Update from counting, and Show turns it back on.
        enabled = false;
        showTimeCnt = 0f;
    }

    public void Show()
    {
        // Repeated Show calls while showing neither restart the timer nor requeue the animation.
        if (isShowing)
        {
            return;
        }

        showTimeCnt = 0f;
        blockAnimation.clip = showLoadingNinja;
        blockAnimation.PlayQueued(showLoadingNinja.name);

        isShowing = true;
        hideRequest = false;
        enabled = true;
    }

    public void Hide()
    {
        if (isShowing)
        {
            if (showTimeCnt >= Singleton<TipManager>.Instance.showTime ||
                !Singleton<TipManager>.Instance.HasTip)
            {
                HideAndReset();
                return;
            }

            hideRequest = true;
        }
    }
}
