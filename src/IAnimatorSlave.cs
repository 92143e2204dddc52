using UnityEngine;

/// <summary>
/// Follows an animation by normalized time given from outside instead of playing it itself.
/// </summary>
public interface IAnimatorSlave {
	void SetAnimatorNormalizedTime(float normalizedTime);
}
