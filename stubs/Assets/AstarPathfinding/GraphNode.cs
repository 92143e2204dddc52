// Replacement for the A* Pathfinding Project's GraphNode: a node of a search graph. No graphs exist
// here; the game names it only in delegate and interface signatures (src/AstarDelegates.cs,
// src/Pathfinding/GraphNodeDelegateCancelable.cs, src/Pathfinding/IRaycastableGraph.cs).
namespace Pathfinding {
	/// <summary>
	/// Base of the nodes a graph is made of.
	/// </summary>
	public abstract class GraphNode {
	}
}
