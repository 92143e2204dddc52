// Replacement for the A* Pathfinding Project's Progress: how far a graph scan has come. The game names
// it only as the parameter type of OnScanStatus (src/AstarDelegates.cs).
namespace Pathfinding {
	/// <summary>
	/// A scan's progress, from 0 to 1, and what it is doing.
	/// </summary>
	public struct Progress {
		public readonly float progress;
		public readonly string description;
	}
}
