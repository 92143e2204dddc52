using Pathfinding;

namespace Pathfinding {
	/// <summary>
	/// Exposes methods for graphs that can be updated during runtime.
	/// </summary>
	public interface IUpdatableGraph {
		void UpdateArea (GraphUpdateObject o);

		void UpdateAreaInit (GraphUpdateObject o);

		/// <summary>
		/// Returns a GraphUpdateThreading value, so the implementer states for each update how it
		/// may run.
		/// </summary>
		GraphUpdateThreading CanUpdateAsync (GraphUpdateObject o);
	}
}
