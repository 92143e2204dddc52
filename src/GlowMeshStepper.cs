/*
 * Glows a mesh by dimming its material color. SetColor stores a base color and shows it scaled by
 * disabledIlluminance, FadeIn shows the full base color and FadeOut goes back to the dimmed one.
 */
using UnityEngine;

public class GlowMeshStepper : GlowStepper, IOneColor, IFadeableAlpha
{
    public float disabledIlluminance = 0.3f;

    private MeshRenderer meshRenderer;
    private Material material; // instance
    private Color baseColor;



    private void Awake()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        // Renderer.material gives this renderer its own material copy, so color changes don't
        // spread to other meshes sharing it.
        material = meshRenderer.material; // it is an instance!
    }

    public override void SetColor(Color color)
    {
        baseColor = color;
        // Color times float scales alpha too: white with 0.3 becomes (0.3, 0.3, 0.3, 0.3).
        material.color = baseColor * disabledIlluminance;
    }

    public override void FadeIn()
    {
        material.color = baseColor;
    }

    public override void FadeOut()
    {
        material.color = baseColor * disabledIlluminance;
    }
}
