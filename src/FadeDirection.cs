/// <summary>
/// Which way a volume fade runs.
/// </summary>
public enum FadeDirection {
	In = 0,
	Out
}
