/*
 * Counts FixedUpdate calls in half-second windows of real time and writes the rate per second to
 * the Text on this object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSFixedUpdateCounter : MonoBehaviour {

	const float fpsMeasurePeriod = 0.5f;
	private int m_FpsAccumulator = 0;
	private float m_FpsNextPeriod = 0;
	private int m_CurrentFps;
	const string display = "{0}";

	Text text;

	private void Start() {
		m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
		text = GetComponent<Text>();
	}

	private void FixedUpdate() {

		m_FpsAccumulator++;
		if (Time.realtimeSinceStartup > m_FpsNextPeriod) {
			// Example: 25 calls in one 0.5 s window gives 50.
			m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
			m_FpsAccumulator = 0;
			// Adding the period to the previous deadline, rather than to the current time, keeps
			// the windows evenly spaced.
			m_FpsNextPeriod += fpsMeasurePeriod;
			text.text = string.Format(display, m_CurrentFps);
		}
	}
}
