using UnityEngine;

/// <summary>
/// Marks a component that shows or uses a nav mesh path.
/// </summary>
public interface INavMeshPath {
}
