using UnityEngine;

/// <summary>
/// A ninja's pickup group; NinjaCache keeps one per ninja id.
/// </summary>
public interface IPickupGroup {
}
