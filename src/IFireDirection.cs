using UnityEngine;

/// <summary>
/// Direction a shot would be fired in.
/// </summary>
public interface IFireDirection {
	Vector3 Direction { get; }
}
