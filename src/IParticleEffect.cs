using UnityEngine;

/// <summary>
/// A one-shot effect: placed with a position and a direction, then played.
/// </summary>
public interface IParticleEffect {
	void Initialize(Vector3 position, Vector3 direction);
	void Play();
}
