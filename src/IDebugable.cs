/// <summary>
/// A behaviour that can write to an IDebug: the name it logs under and whether its logging is on.
/// </summary>
public interface IDebugable {
	string Identifier { get; }
	bool IsDebugable { get; }
}
