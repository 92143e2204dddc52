// Replacement for the A* Pathfinding Project's Seeker: there is no graph to search, so a path is the
// straight line from start to end at the start's height, the same line the NavMeshAgent stand-in
// walks, handed to the callback at once.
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
		p.vectorPath.Add(start);
		// Like the NavMeshAgent stand-in, the walker keeps its own height all the way.
		p.vectorPath.Add(new Vector3(end.x, start.y, end.z));
		if (callback != null) {
			callback(p);
		}
		return p;
	}
}
