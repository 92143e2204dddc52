using UnityEngine;

/// <summary>
/// Scales a panel up from nothing to show it and back down to hide it, fading its canvas group's
/// alpha along, in unscaled time so a paused game still opens its panels. It disables itself once
/// the scale is reached.
/// </summary>
public class ScalePanel : MonoBehaviour
{
	/// <summary>
	/// The scaled panel; this object's own transform when left empty.
	/// </summary>
	public Transform panel;
	public float scaleTime = 0.25f;
	public InterpolationType interpolationType = InterpolationType.Hermite;

	private CanvasGroup canvasGroup;
	private bool isShown;
	private float lerpVal;


	/// <summary>
	/// True once a shown panel has reached its full size.
	/// </summary>
	public bool IsVisible
	{
		get { return isShown && lerpVal >= 1f; }
	}

	/// <summary>
	/// Whether the panel's canvas group takes input.
	/// </summary>
	public bool Interactable
	{
		set
		{
			if (canvasGroup != null)
			{
				canvasGroup.interactable = value;
			}
		}
	}

	private void Awake()
	{
		if (panel == null)
		{
			panel = transform;
		}
		canvasGroup = GetComponent<CanvasGroup>();

		// A panel placed at full size starts shown; any other starts hidden.
		isShown = panel.localScale.x >= 1f;
		lerpVal = isShown ? 1f : 0f;
		enabled = false;
	}

	private void Update()
	{
		// A zero scaleTime finishes in one frame.
		lerpVal = Mathf.MoveTowards(lerpVal, isShown ? 1f : 0f, Time.unscaledDeltaTime / Mathf.Max(scaleTime, 0.00000001f));
		float t = Mathm.Interpolate(0f, 1f, lerpVal, interpolationType);
		panel.localScale = Vector3.one * t;
		if (canvasGroup != null)
		{
			canvasGroup.alpha = t;
		}

		if (lerpVal <= 0f || lerpVal >= 1f)
		{
			enabled = false;
		}
	}

	public void Show()
	{
		isShown = true;
		enabled = true;
	}

	public void Hide()
	{
		isShown = false;
		enabled = true;
	}
}
