using UnityEngine;

/// <summary>
/// Speeds an enemy walks with, taken in turn: GetMoveSpeed is the current one and GetNextMoveSpeed
/// moves on to the next, wrapping after the last. The agent switches every timeBetweenSpeedSwitches
/// seconds of movement, which gives an uneven pace.
/// </summary>
[System.Serializable]
public class MovementSettingsEnemy {
	public float[] moveSpeeds = { 3.5f };
	public float timeBetweenSpeedSwitches = 1f;

	private int speedIndex;

	/// <summary>
	/// Needs at least one speed; an empty list throws.
	/// </summary>
	public float GetMoveSpeed() {
		return moveSpeeds[speedIndex];
	}

	public float GetNextMoveSpeed() {
		speedIndex = (speedIndex + 1) % moveSpeeds.Length;
		return moveSpeeds[speedIndex];
	}
}
