using UnityEngine;

/// <summary>
/// Marks a component that holds a camera.
/// </summary>
public interface ICamera {
}
