using UnityEngine;

/// <summary>
/// A material value that fades between two limits: FadeIn moves it toward the first, FadeOut toward
/// the second, crossing the whole span in fadeTime seconds. Its base is the material's own value.
/// </summary>
[System.Serializable]
public class FadeableGraphicsSingleFloat {
	public float fadeTime = 0.5f;
	[HideInInspector]
	public float baseValue;

	private float fadeInValue;
	private float fadeOutValue;
	private float currentValue;

	public float BaseValue {
		get { return baseValue; }
		set { baseValue = value; }
	}

	public float CurrentValue {
		get { return currentValue; }
		set { currentValue = value; }
	}

	/// <summary>
	/// The current value is left where it is and moves toward the new limits at the next fade.
	/// </summary>
	public void SetLimits(float fadeInValue, float fadeOutValue) {
		this.fadeInValue = fadeInValue;
		this.fadeOutValue = fadeOutValue;
	}

	public void FadeIn(float deltaTime) {
		currentValue = Mathf.MoveTowards(currentValue, fadeInValue, Step(deltaTime));
	}

	public void FadeOut(float deltaTime) {
		currentValue = Mathf.MoveTowards(currentValue, fadeOutValue, Step(deltaTime));
	}

	/// <summary>
	/// A fadeTime of 0 jumps straight to the limit.
	/// </summary>
	private float Step(float deltaTime) {
		if(fadeTime <= 0f) {
			return Mathf.Infinity;
		}
		return Mathf.Abs(fadeInValue - fadeOutValue) * deltaTime / fadeTime;
	}
}
