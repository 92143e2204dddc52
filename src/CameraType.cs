/// <summary>
/// The level's projection. Declared in the global namespace, so it is the one meant wherever the
/// game writes CameraType, not UnityEngine's. Perspective is 0 and the default.
/// </summary>
public enum CameraType
{
	Perspective = 0,
	Orthographic
}
