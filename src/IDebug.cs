/// <summary>
/// A log sink for debugable behaviours; the sender is named by its Identifier.
/// </summary>
public interface IDebug {
	void Log(IDebugable iDebugable, string text);
	void LogEnable(IDebugable iDebugable);
	void LogDisable(IDebugable iDebugable);
}
