using UnityEngine;

/// <summary>
/// How a guard walks to a noticed position. It counts as arrived within brakeDistance, or within
/// closeBrakeDistance for a perfect placement; currentBrakeDistance holds the one in use for the
/// current position. angularSpeedStationary is the speed it turns with while standing.
/// </summary>
[System.Serializable]
public class MovementSettingsGuard {
	public float brakeDistance;
	public float closeBrakeDistance;
	public float angularSpeedStationary;

	[HideInInspector]
	public float currentBrakeDistance;
}
