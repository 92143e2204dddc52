using UnityEngine;

/// <summary>
/// An effect with two looks, idle and active, placed at a position.
/// </summary>
public interface IDoubleStateEffect {
	void SetPosition(Vector3 position);
	void SetIdleState();
	void SetActiveState();
}
