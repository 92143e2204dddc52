/*
 * Fades a CanvasGroup's alpha to 1 or 0 and switches this component off once the target is
 * reached, so Update runs only while a fade is in progress. FadeIn and FadeOut set the target and
 * timing, then enable the component. With useInterpolation the alpha follows a curve from
 * startAlpha over currentFadeTime; otherwise it moves by SmoothDamp on unscaled time. OnEnable and
 * OnDisable switch the Canvas, CanvasScaler and GraphicRaycaster on or off according to whether
 * the target is above or below 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeAlphaCanvasGroup : MonoBehaviour, IFadeableAlpha, IForceableAlpha
{	
	const float onAlpha = 1.0f;
	const float offAlpha = 0.0f;
	float velocity;
	float targetAlpha;
	float startAlpha;
	CanvasGroup canvasGroup;
	GraphicRaycaster graphicRaycaster;
	Canvas canvas;
	CanvasScaler canvasScaler;
	public float fadeTime;
	/// <summary>
	/// A negative value makes FadeOut reuse fadeTime.
	/// </summary>
	public float fadeOutTime = -1.0f;
	public bool useInterpolation;
	private float interpolVal;
	private float lerpVal;
	private float currentFadeTime;
	public bool setZeroOnAwake;

	public InterpolationType interpolType = InterpolationType.Hermite;

	void Awake ()
	{
		canvasGroup = GetComponent<CanvasGroup>();
		graphicRaycaster = GetComponent<GraphicRaycaster>();
		canvas = GetComponent<Canvas>();
		canvasScaler = GetComponent<CanvasScaler>();
		if (setZeroOnAwake)
		{
			canvasGroup.alpha = 0.0f;
		}
	}
	
	void OnEnable ()
	{
		// Rendering and raycasts come back only when the target is above 0.5, as after FadeIn;
		// setting enabled to true on a component already enabled does not run OnEnable.
		if (canvas && targetAlpha > 0.5f)
		{
			if (!canvas.enabled) canvas.enabled = true;
			if (canvasScaler && !canvasScaler.enabled) canvasScaler.enabled = true;
			if (graphicRaycaster && !graphicRaycaster.enabled) graphicRaycaster.enabled = true;
		}
		velocity = 0.0f;
	}

	void Update ()
	{
		if (useInterpolation)
		{
			// Each frame adds smoothDeltaTime / fadeTime; with fadeTime 0.5 at 60 fps that is
			// about 0.033, so about 30 frames. The clamp turns a zero fade time into a one-frame
			// finish.
			interpolVal += (1.0f / Mathf.Clamp(currentFadeTime, 0.00000001f, Mathf.Infinity)) * Time.smoothDeltaTime;
			interpolVal = Mathf.Clamp01(interpolVal);
			lerpVal = Mathm.Interpolate(0.0f, 1.0f, interpolVal, interpolType);
			canvasGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, lerpVal);
			if (lerpVal >= 0.99999f)
			{
				canvasGroup.alpha = targetAlpha;
				enabled = false;
			}
		}
		else
		{
			// Unscaled time keeps this mode fading while Time.timeScale is 0.
			canvasGroup.alpha = Mathf.SmoothDamp(canvasGroup.alpha, targetAlpha, ref velocity, 
			                                     currentFadeTime, Mathf.Infinity, Time.unscaledDeltaTime);
			// Alpha snaps to the target within 0.01 and the component turns itself off.
			if (Mathm.Approx(canvasGroup.alpha, targetAlpha, 0.01f))
			{
				canvasGroup.alpha = targetAlpha;
				enabled = false;
			}
		}
	}
	
	void OnDisable ()
	{
		// Once a fade-out ends and the component disables itself, the canvas stops drawing and
		// receiving raycasts.
		if (targetAlpha < 0.5f)
		{
			if (canvas) canvas.enabled = false;
			if (canvasScaler) canvasScaler.enabled = false;
			if (graphicRaycaster) graphicRaycaster.enabled = false;
		}
	}
	
	[ContextMenu("FadeIn")]
	public void FadeIn () 
	{
		currentFadeTime = fadeTime;
		targetAlpha = onAlpha;
		startAlpha = 0.0f;
		lerpVal = 0.0f;
		interpolVal = 0.0f;
		enabled = true;
	}
	
	[ContextMenu("FadeOut")]
	public void FadeOut () 
	{
		if (fadeOutTime >= 0.0f)
		{
			currentFadeTime = fadeOutTime;
		}
		else
		{
			currentFadeTime = fadeTime;
		}
		
		targetAlpha = offAlpha;
		startAlpha = 1.0f;
		lerpVal = 0.0f;
		interpolVal = 0.0f;
		enabled = true;
	}

	/// <summary>
	/// Changes alpha at once without starting a fade; the stored target still decides what OnEnable
	/// and OnDisable do later.
	/// </summary>
	public void SetAlpha (float alpha)
	{
		targetAlpha = alpha;
		canvasGroup.alpha = alpha;
	}
}
