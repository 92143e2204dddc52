using UnityEngine;

/// <summary>
/// Whether the position the object was sent to has been reached.
/// </summary>
public interface IPositionAchived {
	bool IsPositionAchived { get; }
}
