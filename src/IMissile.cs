using UnityEngine;

/// <summary>
/// Marks a missile; ITargetingMissile adds how it is fired.
/// </summary>
public interface IMissile {
}
