using UnityEngine;

/// <summary>
/// A lever or stepper that opens the doors sharing its ID. Enabled is its on state; IsEnabling and
/// IsTransitioning report it on the way there.
/// </summary>
public interface IDoorActivator : IIdentificable, IResetable, IGameobject, IEnablable {
	DoorActivatorType ActivatorType { get; }
	bool IsTransitioning { get; }
	bool IsEnabling { get; }

	void ShowIndicator();
	void HideIndicator();
	void Prewarm();
	void Toggle();
}
