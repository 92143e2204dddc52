using UnityEngine;

/// <summary>
/// The camera's orthographic size, or its field of view with a perspective camera.
/// </summary>
public interface ICameraSizeGet {
	float Size { get; }
}
