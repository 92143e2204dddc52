using UnityEngine;

/// <summary>
/// Marks a component whose look target can be refreshed on request.
/// </summary>
public interface IForceUpdateTarget {
}
