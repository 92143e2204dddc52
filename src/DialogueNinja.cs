/*
 * DialogueEvent holds serialized data for one timed line: two sprites, the speaker, a talk
 * animation, a start offset and a duration. DialogueNinja shows speech bubbles by toggling its own
 * enabled flag. The Show methods set the sprites and mode and then enable the component, and
 * OnEnable faces the camera, picks the show clip and sets the Talk parameter. HideDialogue
 * disables it, and OnDisable plays the hide clip and resets Talk to -1.
 */
using UnityEngine;

[System.Serializable]
public struct DialogueEvent
{
    public Sprite image0;
    public Sprite image1;
    public Ninja ninja;
    public TalkAnimation talkAnimation;
    [Range(0,60)][Tooltip("Time in seconds where this event will be activate counting from the enabling of this script")]
    public float relativeActivationTime;
    [Range(1,5)][Tooltip("Time in seconds this event is activated")]
    public float onTime;

    [ShowOnly]
    public bool isActivated;

    /// <summary>
    /// For example, an activation time of 10 and an onTime of 2 give an end time of 12 seconds
    /// after enabling.
    /// </summary>
    public float GetEndRelativeTime()
    {
        return relativeActivationTime + onTime;
    }
}

public class DialogueNinja : MonoBehaviour, IDialogue
{
    private Animator animator;
    public Animation legacyAnimation;
    public AnimationClip showOneDialogue;
    public AnimationClip showTwoDialogue;
    public AnimationClip showSymbol;
    public AnimationClip hideDialogue;

    public SpriteRenderer emojiRenderer0;
    public SpriteRenderer emojiRenderer1;
    public SpriteRenderer symbolRenderer;

    public LookAtMainCamera lookAtMainCamera;

    private bool showRequest;
    private bool showSymbolOnly;

    private TalkAnimation talkAnimation;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        lookAtMainCamera.InstantLookAt();
        legacyAnimation.enabled = true;

        // A second emoji selects the two-bubble clip; otherwise the showSymbolOnly flag chooses
        // between the symbol clip and the one-bubble clip.
        if (emojiRenderer1.sprite == null)
        {
            if (showSymbolOnly)
            {
                legacyAnimation.clip = showSymbol;
                legacyAnimation.Play();
            }
            else
            {
                legacyAnimation.clip = showOneDialogue;
                legacyAnimation.Play();
            }
        }
        else
        {
            legacyAnimation.clip = showTwoDialogue;
            legacyAnimation.Play();
        }

        // The enum is passed as an integer; OnDisable writes -1 to stop talking.
        animator.SetInteger(AnimatorHash.Talk, (int)talkAnimation);
    }

    void OnDisable()
    {
        if (legacyAnimation)
        {
            legacyAnimation.clip = hideDialogue;
            legacyAnimation.Play();
        }

        if (animator.IsHealthy())
            animator.SetInteger(AnimatorHash.Talk, -1);
    }

    public void ShowDialogue(Sprite sprite, TalkAnimation talkAnimation)
    {
        showSymbolOnly = false;
        emojiRenderer0.sprite = sprite;
        emojiRenderer1.sprite = null;
        symbolRenderer.sprite = null;
        this.talkAnimation = talkAnimation;
        // Setting enabled when it is already true does not rerun OnEnable, so a new dialogue
        // during an open one swaps sprites without replaying the show clip or updating Talk.
        enabled = true;
    }

    public void ShowSymbol(Sprite symbol)
    {
        showSymbolOnly = true;
        symbolRenderer.sprite = symbol;
        emojiRenderer0.sprite = null;
        emojiRenderer1.sprite = null;
        enabled = true;
    }

    public void ShowDialogue(Sprite sprite0, Sprite sprite1, TalkAnimation talkAnimation)
    {
        showSymbolOnly = false;
        symbolRenderer.sprite = null;
        emojiRenderer0.sprite = sprite0;
        emojiRenderer1.sprite = sprite1;
        this.talkAnimation = talkAnimation;
        enabled = true;
    }

    public void HideDialogue()
    {
        // Unity's bool check on this skips a destroyed component.
        if (this)
            enabled = false;
    }
}
