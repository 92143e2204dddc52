using UnityEngine;

/// <summary>
/// Gives the Animator of a ninja, which may sit on a child object.
/// </summary>
public interface IAnimatorReference {
	Animator AnimatorRef { get; }
}
