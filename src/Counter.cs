using UnityEngine;

/// <summary>
/// Counts scaled time from the last Reset, once per Update call, and reports Complete once time
/// seconds have passed.
/// </summary>
[System.Serializable]
public class Counter {
	public float time;

	private float timeCnt;

	public void Reset() {
		timeCnt = 0f;
	}

	/// <summary>
	/// Stays Complete until the next Reset.
	/// </summary>
	public TimerState Update() {
		timeCnt += Time.deltaTime;
		if (timeCnt >= time)
			return TimerState.Complete;
		return TimerState.Running;
	}
}
