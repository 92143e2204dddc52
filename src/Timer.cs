/// <summary>
/// Counts the time it is given in Update and calls its callback once when duration seconds have
/// passed; Reset starts the count again.
/// </summary>
public class Timer {
	private float duration;
	private float timeCnt;
	private bool isComplete;
	private MonoAction onComplete;

	/// <summary>
	/// Sets the duration and the callback, and starts the count from zero.
	/// </summary>
	public void Initialize(float duration, MonoAction onComplete) {
		this.duration = duration;
		this.onComplete = onComplete;
		Reset();
	}

	/// <summary>
	/// The caller chooses the time: scaled or unscaled delta time.
	/// </summary>
	public void Update(float deltaTime) {
		if (isComplete) return;

		timeCnt += deltaTime;
		if (timeCnt >= duration) {
			// Marked complete before the call, so the callback fires once until the next Reset.
			isComplete = true;
			onComplete();
		}
	}

	public void Reset() {
		timeCnt = 0f;
		isComplete = false;
	}
}
