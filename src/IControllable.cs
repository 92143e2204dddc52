using UnityEngine;

/// <summary>
/// A ninja the player can control; Deactivate hands control away from it.
/// </summary>
public interface IControllable {
	bool IsActivated { get; }

	void Deactivate();
}
