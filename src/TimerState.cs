/// <summary>
/// Whether a timed count is still running or has completed.
/// </summary>
public enum TimerState {
	Running = 0,
	Complete
}
