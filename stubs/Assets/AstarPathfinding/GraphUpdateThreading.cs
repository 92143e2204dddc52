// Replacement for the A* Pathfinding Project's GraphUpdateThreading: how a graph update may run. The
// game names it only as the return type of IUpdatableGraph.CanUpdateAsync.
namespace Pathfinding {
	public enum GraphUpdateThreading {
		/// <summary>
		/// The update runs on Unity's main thread; the default.
		/// </summary>
		UnityThread,
		SeparateThread,
	}
}
