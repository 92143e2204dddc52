/// <summary>
/// Lets an update through once every updateFrequency seconds: IsTargetReached gathers the time it
/// is given and returns true when the interval has passed, then counts again from zero.
/// </summary>
[System.Serializable]
public class FrameSkip {
	/// <summary>
	/// Seconds between two updates; zero lets every frame through.
	/// </summary>
	public float updateFrequency;

	private float timeCnt;

	public bool IsTargetReached(float deltaTime) {
		timeCnt += deltaTime;
		if (timeCnt >= updateFrequency) {
			timeCnt = 0f;
			return true;
		}
		return false;
	}

	public void SetUpdateFrequency(float updateFrequency) {
		this.updateFrequency = updateFrequency;
	}

	/// <summary>
	/// Starts the interval again, so the next update waits a full updateFrequency.
	/// </summary>
	public void Reset() {
		timeCnt = 0f;
	}
}
