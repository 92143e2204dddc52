/*
 * Counts Update calls in half-second windows of real time, writes the frames per second to the
 * Text on this object, and colours it against the target frame rate.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSUpdateCounter : MonoBehaviour {

	const float fpsMeasurePeriod = 0.5f;
	private int m_FpsAccumulator = 0;
	private float m_FpsNextPeriod = 0;
	private int m_CurrentFps;
	const string display = "{0}";

	Text text;

	void Start() {
		m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
		text = GetComponent<Text>();

	}

	private void Update() {

		m_FpsAccumulator++;
		if (Time.realtimeSinceStartup > m_FpsNextPeriod) {
			// Example: 30 frames in one 0.5 s window gives 60.
			m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
			m_FpsAccumulator = 0;
			m_FpsNextPeriod += fpsMeasurePeriod;
			text.text = string.Format(display, m_CurrentFps);
			SetColor();
		}
	}

	void SetColor() {
		// Green at or above Application.targetFrameRate; with its default of -1, any count shows
		// green.
		if (m_CurrentFps >= Application.targetFrameRate) {
			text.color = Color.green;
		} else {
			text.color = Color.red;
		}
	}

}
