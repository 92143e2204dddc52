/// <summary>
/// Lets an update through once every frameCount frames: each IsTargetReached call counts one frame
/// and returns true on the frameCount-th, then counts again from zero.
/// </summary>
[System.Serializable]
public class FrameCountSkip {
	/// <summary>
	/// Frames between two updates; zero or one lets every frame through.
	/// </summary>
	public int frameCount;

	private int frameCnt;

	public bool IsTargetReached() {
		frameCnt++;
		if (frameCnt >= frameCount) {
			frameCnt = 0;
			return true;
		}
		return false;
	}
}
