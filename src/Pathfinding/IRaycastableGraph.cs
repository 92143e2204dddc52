using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// Interface for graphs that can perform fast linecasts.
	/// </summary>
	public interface IRaycastableGraph {
		bool Linecast (Vector3 start, Vector3 end);

		bool Linecast (Vector3 start, Vector3 end, GraphNode hint);

		/// <summary>
		/// hit is an out parameter, so every implementation must assign it before each return,
		/// early exits included.
		/// </summary>
		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit);

		bool Linecast (Vector3 start, Vector3 end, GraphNode hint, out GraphHitInfo hit, List<GraphNode> trace);
	}
}
