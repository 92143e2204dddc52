using UnityEngine;

/// <summary>
/// World-space bounds of an object, for limiting the camera to them.
/// </summary>
public interface IGetBounds {
	Bounds GetBounds();
}
