using UnityEngine;

/// <summary>
/// Gravity of a character; the modifier scales it and LevelOut snaps the character to the floor.
/// </summary>
public interface IGravity {
	float GravityModifier { get; set; }

	Vector3 GetGravity();
	void LevelOut();
}
