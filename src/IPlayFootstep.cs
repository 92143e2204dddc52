using UnityEngine;

/// <summary>
/// Marks a component that plays footstep sounds.
/// </summary>
public interface IPlayFootstep {
}
