using UnityEngine;

/// <summary>
/// Marks a component that turns its object by playing a turn animation.
/// </summary>
public interface IRotatableAnimation {
}
