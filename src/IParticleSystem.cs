using UnityEngine;

/// <summary>
/// Switches an object's particle effect on and off.
/// </summary>
public interface IParticleSystem {
	void EnableParticleSystem();
	void DisableParticleSystem();
}
