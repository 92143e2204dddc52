// Replacement for the A* Pathfinding Project's NavGraph: the base of its graph types. No graphs exist
// here; the game names it only as the parameter type of OnGraphDelegate (src/AstarDelegates.cs).
namespace Pathfinding {
	/// <summary>
	/// Base of the graphs a scene is searched on.
	/// </summary>
	public abstract class NavGraph {
	}
}
