using UnityEngine;

/// <summary>
/// Caps movement speed as a fraction of the maximum; 1 removes the cap.
/// </summary>
public interface ILimitableSpeed {
	float NormalizedSpeedLimit { set; }
}
