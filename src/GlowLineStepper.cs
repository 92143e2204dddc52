/*
 * Glows a LineRenderer drawn as a closed loop through the positions transforms. FadeIn and FadeOut
 * only toggle the component, and enabling or disabling it swaps the line width between width.max
 * and width.min. Awake starts the line thin, and the OnEnable that follows widens it right away if
 * the component begins enabled.
 */
using UnityEngine;

public class GlowLineStepper : GlowStepper, IOneColor, IFadeableAlpha
{
	private LineRenderer lineRenderer;
	public Transform[] positions;
    public MinMax width;



	private void Awake()
	{
		lineRenderer = GetComponent<LineRenderer>();
        SetOriginalPositions();
		lineRenderer.startWidth = width.min;
		lineRenderer.endWidth = width.min;
		lineRenderer.enabled = true;
	}

    private void OnEnable()
    {
        lineRenderer.startWidth = width.max;
        lineRenderer.endWidth = width.max;
    }

    private void OnDisable()
    {
        lineRenderer.startWidth = width.min;
        lineRenderer.endWidth = width.min;
    }

    /// <summary>
    /// The context menu entry lets the loop be rebuilt in the editor after moving the transforms.
    /// </summary>
    [ContextMenu("Set original positions")]
    private void SetOriginalPositions()
    {
        // One extra point repeats the first to close the loop: four transforms give five points,
        // with the last equal to point 0. An empty positions array throws at positions[0].
        lineRenderer.numPositions = positions.Length + 1;
        for (int j = 0; j < positions.Length; j++)
        {
            lineRenderer.SetPosition(j, positions[j].position);
        }
        lineRenderer.SetPosition(positions.Length, positions[0].position);
    }

    public override void SetColor(Color color)
    {
        lineRenderer.startColor = color;
        lineRenderer.endColor = color;
    }

    public override void FadeIn()
    {
        enabled = true;
    }

    public override void FadeOut()
    {
        enabled = false;
    }
}
