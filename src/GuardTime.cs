using UnityEngine;

/// <summary>
/// The guards' own time scale, apart from Unity's Time.timeScale, so a skill can slow the guards
/// alone. Guard code moves by GuardTime.deltaTime, and the guards' agents walk at their speed times
/// the scale. A new scale is eased to linearly over its fade
/// time in real seconds, starting from the scale at the moment it is set.
/// </summary>
public static class GuardTime {
	private static float startTimeScale = 1f;
	private static float targetTimeScale = 1f;
	private static float fadeTime;
	private static float fadeStartTime;

	/// <summary>
	/// Clamped above zero, like EnvironmentTime's, so code dividing by it never divides by zero.
	/// </summary>
	public static float deltaTime {
		get { return Mathf.Clamp(Time.unscaledDeltaTime * timeScale, 0.0000001f, Mathf.Infinity); }
	}

	public static float timeScale {
		get {
			if (fadeTime <= 0f) {
				return targetTimeScale;
			}
			return Mathf.Lerp(startTimeScale, targetTimeScale, (Time.unscaledTime - fadeStartTime) / fadeTime);
		}
	}

	/// <summary>
	/// Keeps the previous fade time.
	/// </summary>
	public static void SetTimeScale(float timeScale) {
		SetTimeScale(timeScale, fadeTime);
	}

	public static void SetTimeScale(float timeScale, float fadeTime) {
		startTimeScale = timeScale;
		targetTimeScale = timeScale;
		GuardTime.fadeTime = fadeTime;
		fadeStartTime = Time.unscaledTime;
	}
}
