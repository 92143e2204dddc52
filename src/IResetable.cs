using UnityEngine;

/// <summary>
/// Returns an object to its start-of-level state; called on restart, not by Unity.
/// </summary>
public interface IResetable {
	void Reset();
}
