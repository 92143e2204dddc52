using UnityEngine;

/// <summary>
/// Spawns one ninja on its own; while enabled it places the ninja instead of the normal spawn.
/// </summary>
public interface IIndividualSpawnable {
	bool Enabled { get; set; }

	void GetOut();
}
