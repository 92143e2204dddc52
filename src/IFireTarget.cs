using UnityEngine;

/// <summary>
/// Target a shot would be fired at, or null when nothing is aimed at.
/// </summary>
public interface IFireTarget {
	Transform target { get; }
}
