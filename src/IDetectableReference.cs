using UnityEngine;

/// <summary>
/// Gives the IDetectable of a ninja, which may sit on a child object.
/// </summary>
public interface IDetectableReference {
	IDetectable IDetectableRef { get; }
}
