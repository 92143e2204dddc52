using UnityEngine;

/// <summary>
/// A world position to read; the implementer decides when it is captured.
/// </summary>
public interface IPosition {
	Vector3 Position { get; }
}
