using UnityEngine;

/// <summary>
/// Marks the level's monument.
/// </summary>
public interface IMonument {
}
