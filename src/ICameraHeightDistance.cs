using UnityEngine;

/// <summary>
/// How far the camera stays from its target, and its height as an absolute world Y.
/// </summary>
public interface ICameraHeightDistance {
	float Distance { get; }
	float Height { get; }
}
