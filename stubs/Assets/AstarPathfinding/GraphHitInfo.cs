// Replacement for the A* Pathfinding Project's GraphHitInfo: what a linecast on a graph hit. The game
// names it only as the out parameter of IRaycastableGraph.Linecast.
using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// The result of a graph linecast: where it stopped and on which node.
	/// </summary>
	public struct GraphHitInfo {
	}
}
