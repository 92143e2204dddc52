// Replacement for the A* Pathfinding Project's Seeker: a path is found on the scene's grid
// (AstarPath) and handed to the callback at once; the walker keeps the start's height all the way.
// Without a pathfinder in the scene the path is the straight line.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Finds paths for the object it sits on and hands each finished path to a callback.
/// </summary>
public class Seeker : MonoBehaviour {
	/// <summary>
	/// Computes the path from start to end, gives it to callback and returns it. The path is
	/// complete before StartPath returns, so callback has already run by then.
	/// </summary>
	public Path StartPath (Vector3 start, Vector3 end, OnPathDelegate callback) {
		Path p = new Path();
		List<Vector3> corners = AstarPath.active != null ? AstarPath.active.FindPath(start, end) : new List<Vector3> { start, new Vector3(end.x, start.y, end.z) };
		if (corners == null) {
			p.error = true;
			p.errorLog = "No walkable cell on the grid";
		}
		else {
			p.vectorPath = corners;
		}
		if (callback != null) {
			callback(p);
		}
		return p;
	}
}
