/*
 * Generic speech bubble singleton whose visibility is this component's enabled flag. Show plays
 * the show clip and enables the component. Hide plays the hide clip and sets a request flag, and
 * Update disables the component only after that clip has finished. Start hides each bubble, and
 * ShowForSeconds schedules Hide after a wait.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization.Editor;
using UnityEngine.UI;

public class SpeechBubble<Tbase> : Singleton<Tbase>, IHideable, ITextField, IVisibleState, IShowForSeconds where Tbase : MonoBehaviour
{
    private Animation legacyAnimation;

    private Text textField;

    private LocalizedTextDebug localizedTextDebug;

    /// <summary>
    /// Set by Hide and cleared in OnDisable; Update acts on it only while the hide clip is the
    /// current clip and has stopped playing.
    /// </summary>
    private bool disableRequest;

    public AnimationClip showSpeechBubble;
             
    public AnimationClip hideSpeechBubble;
    
    public bool IsVisible
    {
        get
        {
            return this.enabled;
        }
    }
    
    public bool IsHidden
    {
        get
        {
            return !this.enabled;
        }
    }

    private void Awake()
    {
        Singleton<Tbase>.CacheSingletonWithSearch();
        this.legacyAnimation = base.GetComponent<Animation>();
        this.textField = base.GetComponentInChildren<Text>();
        this.localizedTextDebug = base.GetComponentInChildren<LocalizedTextDebug>();
    }

    private void OnEnable()
    {
    }

    private void Start()
    {
        this.Hide();
    }

    private void Update()
    {
        if (this.disableRequest && this.legacyAnimation.clip == this.hideSpeechBubble && !this.legacyAnimation.isPlaying)
        {
            this.enabled = false;
        }
    }

    private void OnDisable()
    {
        this.disableRequest = false;
    }

    private IEnumerator HideAfterSeconds(float waitForSeconds)
    {
        yield return Yielders.GetRealTime(waitForSeconds);
        this.Hide();
    }

    [ContextMenu("Show")]
    public void Show()
    {
        this.legacyAnimation.clip = this.showSpeechBubble;
        this.legacyAnimation.Play();
        this.enabled = true;
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        // When the hide clip is already set, the animation is not restarted, so repeated Hide
        // calls do not replay it.
        if (this.legacyAnimation.clip != this.hideSpeechBubble)
        {
            this.legacyAnimation.clip = this.hideSpeechBubble;
            this.legacyAnimation.Play();
        }
        this.disableRequest = true;
    }

    public void ShowForSeconds(float seconds)
    {
        this.Show();
        // Each call starts a new coroutine without stopping earlier ones, so an older timer can
        // still hide the bubble after a later Show.
        this.StartCoroutine(this.HideAfterSeconds(seconds));
    }

    public void SetText(string str)
    {
        this.textField.text = str;
    }

    public void SetTextAndKey(string str, string key)
    {
        this.textField.text = str;
    }
}
