using UnityEngine;

/// <summary>
/// Sets Unity's time scale for the whole game: at once with SetTimeScaleRaw, or eased there over a
/// number of real seconds with SetTimeScale. The component runs only while an ease is under way.
/// </summary>
public class TimeManager : Singleton<TimeManager> {
	private float startTimeScale = 1f;
	private float targetTimeScale = 1f;
	private float fadeTime;
	private float fadeTimeCnt;

	void Awake() {
		CacheSingleton(this);
		enabled = false;
	}

	/// <summary>
	/// Counts in unscaled time, so the ease takes the same real time whatever scale it passes.
	/// </summary>
	void Update() {
		fadeTimeCnt += Time.unscaledDeltaTime;
		Time.timeScale = Mathf.Lerp(startTimeScale, targetTimeScale, fadeTimeCnt / fadeTime);

		if (fadeTimeCnt >= fadeTime) {
			enabled = false;
		}
	}

	/// <summary>
	/// Also stops an ease under way, so the scale stays where it is put.
	/// </summary>
	public void SetTimeScaleRaw(float timeScale) {
		enabled = false;
		targetTimeScale = timeScale;
		Time.timeScale = timeScale;
	}

	/// <summary>
	/// Eases from the current scale; a fade time of 0 or less sets the scale at once.
	/// </summary>
	public void SetTimeScale(float timeScale, float fadeTime) {
		if (fadeTime <= 0f) {
			SetTimeScaleRaw(timeScale);
			return;
		}

		startTimeScale = Time.timeScale;
		targetTimeScale = timeScale;
		this.fadeTime = fadeTime;
		fadeTimeCnt = 0f;
		enabled = true;
	}
}
