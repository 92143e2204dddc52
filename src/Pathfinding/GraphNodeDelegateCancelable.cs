/*
 * Two node callback signatures, one returning nothing and the other returning a bool.
 */
namespace Pathfinding
{
	public delegate void GraphNodeDelegate (GraphNode node);

	public delegate bool GraphNodeDelegateCancelable (GraphNode node);
}
