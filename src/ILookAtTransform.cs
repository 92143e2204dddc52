using UnityEngine;

/// <summary>
/// The transform the implementer is looking at; null when there is none.
/// </summary>
public interface ILookAtTransform {
	Transform target { get; }
}
