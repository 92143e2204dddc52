// Replacement for the A* Pathfinding Project's GraphUpdateObject: the area of a graph to update and
// how. Monument fills one and passes it to NavigationManager.UpdateNavigationGrid.
using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// Describes a graph update: the world-space area it covers and whether the walkability of that
	/// area is checked again against the colliders.
	/// </summary>
	public class GraphUpdateObject {
		/// <summary>
		/// The area to update, in world space.
		/// </summary>
		public Bounds bounds;

		/// <summary>
		/// When true, the nodes in bounds are tested against the colliders again.
		/// </summary>
		public bool updatePhysics;
	}
}
