/*
 * Fades a SpriteRenderer's alpha between alpha.min and alpha.max. FadeIn and FadeOut set a target
 * and enable the component. Update then eases the alpha toward that target with SmoothDamp over
 * about fadeTime, and switches itself off once close enough.
 */
using UnityEngine;

public class GlowSpriteStepper : GlowStepper, IOneColor, IFadeableAlpha
{
	private SpriteRenderer spriteRenderer;
    public MinMax alpha;
	public float fadeTime;
	private float velocity;
	private float targetAlpha;

	private void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		Color color = spriteRenderer.color;
		color.a = alpha.min;
		spriteRenderer.color = color;
	}

	private void Update()
	{ // don't use EasingFunctions because it interferes with the beginning and the end of the level
		Color color = spriteRenderer.color;
		color.a = Mathf.SmoothDamp(color.a, targetAlpha, ref velocity, fadeTime);
		spriteRenderer.color = color;
        // The alpha snaps no further once within the 0.05 tolerance, so it can stop just short of
        // the target.
        if(Mathm.Approx(targetAlpha, color.a, 0.05f))
            enabled = false;
	}

    public override void SetColor(Color color)
    {        
        Color c = color;
        // This shows the minimum alpha at once but leaves targetAlpha and any running fade
        // unchanged.
        c.a = alpha.min;
        spriteRenderer.color = c;
    }

	public override void FadeIn()
	{
		targetAlpha = alpha.max;
        // Resetting velocity starts each fade from rest instead of carrying speed over from an
        // interrupted one.
        velocity = 0;
        enabled = true;
	}

	public override void FadeOut()
	{
		targetAlpha = alpha.min;
		velocity = 0;
		enabled = true;
	}
}
