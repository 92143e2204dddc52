using UnityEngine;

/// <summary>
/// A door with an ID, open or closed, that can log through IDebug.
/// </summary>
public interface IDoor : IIdentificable, IDebugable {
	bool IsOpen { get; }
}
