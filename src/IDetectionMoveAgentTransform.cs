using UnityEngine;

/// <summary>
/// Marks a component that detects targets given with the agent moving them.
/// </summary>
public interface IDetectionMoveAgentTransform {
}
