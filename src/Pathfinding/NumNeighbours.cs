/*
 * Neighbour count choices, declared in the order Four, Eight, Six, so Six has value 2.
 */
namespace Pathfinding
{
	public enum NumNeighbours {
		Four,
		Eight,
		Six,
	}
}
