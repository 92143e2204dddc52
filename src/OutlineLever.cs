/*
 * Fades the outline thickness of a lever's shared material toward a shown or hidden width using
 * SmoothDamp on unscaled time, so it animates even while the game is paused. Show and Hide pick
 * the target and enable the component, and Update turns it off again once the target is reached.
 */
using UnityEngine;

public class OutlineLever : BaseBehaviour, IHideable
{
    private bool show;
    public float fadeTime;

    private Material material;
    public Renderer[] leverRenderers;

    [Range(0f, 0.2f)]
    public float hideOutline;
    [Range(0f, 0.2f)]
    public float showOutline;

    private float outline;
    private float smoothVelocity;

    private void Awake()
    {
    }

    private void Start()
    {
        // Reading material creates an instance, and giving that instance to every renderer lets
        // one SetFloat call change them all.
        material = leverRenderers[0].material;
        foreach (Renderer rend in leverRenderers)
        {
            rend.material = material;
        }
    }

    private void OnEnable()
    {
        // Clears leftover speed so a new fade does not start with the previous fade's velocity.
        smoothVelocity = 0f;
    }

    private void Update()
    {
        // The value is read back each frame so the fade starts from whatever the material
        // currently holds.
        outline = material.GetFloat("_OutlineThickness");
        if (show)
        {
            outline = Mathf.SmoothDamp(outline, showOutline, ref smoothVelocity, fadeTime, Mathf.Infinity, Time.unscaledDeltaTime);
            material.SetFloat("_OutlineThickness", outline);
            if (Mathm.Approx(outline, showOutline, 0.001f))
            {
                outline = showOutline;
                material.SetFloat("_OutlineThickness", outline);
                enabled = false;
            }
        }
        else
        {
            outline = Mathf.SmoothDamp(outline, hideOutline, ref smoothVelocity, fadeTime, Mathf.Infinity, Time.unscaledDeltaTime);
            material.SetFloat("_OutlineThickness", outline);
            if (Mathm.Approx(outline, hideOutline, 0.001f))
            {
                outline = hideOutline;
                material.SetFloat("_OutlineThickness", outline);
                enabled = false;
            }
        }
    }

    private void OnDisable()
    {
    }

    [ContextMenu("Show")]
    public void Show()
    {
        show = true;
        enabled = true;
    }

    [ContextMenu("Hide")]
    public void Hide()
    {
        // A destroyed component compares false here, so calls made after destruction do nothing.
        if (this)
        {
            show = false;
            enabled = true;
        }
    }
}
