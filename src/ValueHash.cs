using UnityEngine;

/// <summary>
/// Cached values, so hot code does not build the same vectors and strings on every call.
/// </summary>
public static class ValueHash
{
	public static readonly Vector3 Vector3Up = Vector3.up;
	public static readonly Vector3 Vector3Forward = Vector3.forward;
	public static readonly Vector3 Vector3Zero = Vector3.zero;

	/// <summary>
	/// The menu scene's name, compared with the active scene's name.
	/// </summary>
	public const string menuString = "Menu";
}
