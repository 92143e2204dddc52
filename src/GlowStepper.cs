/*
 * Base with empty virtual SetColor, FadeIn and FadeOut, overridden by the line, mesh and sprite
 * steppers.
 */
using UnityEngine;

public class GlowStepper : MonoBehaviour, IOneColor, IFadeableAlpha
{
    public virtual void SetColor(Color color)
    {
    }

    public virtual void FadeIn()
    {
    }

    public virtual void FadeOut()
    {
    }
}
