using UnityEngine;

/// <summary>
/// Marks a component that plays servo sounds.
/// </summary>
public interface IPlayServo {
}
