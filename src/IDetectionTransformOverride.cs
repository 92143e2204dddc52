using UnityEngine;

/// <summary>
/// Marks a component that can be made to detect a transform outside its own checks.
/// </summary>
public interface IDetectionTransformOverride {
}
