using UnityEngine;

/// <summary>
/// A ninja's group membership, passed along with its identity when it is detected.
/// </summary>
public interface IGroupable {
}
