using UnityEngine;

/// <summary>
/// Switches a component on and off through method calls.
/// </summary>
public interface IEnableDisable {
	void Enable();
	void Disable();
}
