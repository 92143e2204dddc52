using UnityEngine;

/// <summary>
/// A material value that fades between two limits: FadeIn moves it toward the first, FadeOut toward
/// the second, crossing the whole span in fadeTime seconds. It keeps the material's own value as its
/// base and the inspector's value for a deselected character.
/// </summary>
[System.Serializable]
public class FadeableGraphicsFloatLEGACY {
	public float fadeTime = 0.5f;
	[SerializeField]
	private float deselectedValue;

	private float baseValue;
	private float fadeInValue;
	private float fadeOutValue;
	private float currentValue;

	public float BaseValue {
		get { return baseValue; }
	}

	public float DeselectedValue {
		get { return deselectedValue; }
	}

	public float CurrentValue {
		get { return currentValue; }
		set { currentValue = value; }
	}

	public void SetBaseValue(float value) {
		baseValue = value;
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
