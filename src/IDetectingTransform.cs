using UnityEngine;

/// <summary>
/// Marks a component that detects targets given as transforms.
/// </summary>
public interface IDetectingTransform {
}
