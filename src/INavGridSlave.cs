using Pathfinding;
using UnityEngine;

/// <summary>
/// Follows a path from the navigation grid; the path stays readable for effects that trace it.
/// </summary>
public interface INavGridSlave {
	Path NavGridPath { get; }

	void Enable();
	void Disable();
}
