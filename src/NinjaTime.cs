using UnityEngine;

/// <summary>
/// The ninjas' own time scale, apart from Unity's Time.timeScale, so a skill can slow the ninjas
/// alone; their agents move by it. A new scale is eased to linearly over its fade time in real seconds, starting from the
/// scale at the moment it is set.
/// </summary>
public static class NinjaTime {
	private static float startTimeScale = 1f;
	private static float targetTimeScale = 1f;
	private static float fadeTime;
	private static float fadeStartTime;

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
		NinjaTime.fadeTime = fadeTime;
		fadeStartTime = Time.unscaledTime;
	}
}
