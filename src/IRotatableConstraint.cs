using UnityEngine;

/// <summary>
/// Marks a component that turns its object through a look-at constraint.
/// </summary>
public interface IRotatableConstraint {
}
