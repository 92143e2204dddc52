using UnityEngine;

/// <summary>
/// Makes the implementer look straight ahead at once.
/// </summary>
public interface IForceLookForward {
	void ForceLookForward();
}
