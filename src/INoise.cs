using UnityEngine;

/// <summary>
/// Footstep noise of a ninja; footstep animation events call AllowNoise.
/// </summary>
public interface INoise {
	bool Enabled { set; }

	void AllowNoise();
}
