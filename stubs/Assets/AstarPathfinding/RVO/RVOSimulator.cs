// Replacement for the A* Pathfinding Project's RVOSimulator: the scene component that owns the local
// avoidance simulator. SimpleRVOObstacle finds it and adds its obstacle to the simulator.
using UnityEngine;

namespace Pathfinding.RVO {
	/// <summary>
	/// Holds the scene's one Simulator.
	/// </summary>
	public class RVOSimulator : MonoBehaviour {
		private Simulator simulator;

		/// <summary>
		/// The simulator, made on first use, so callers may ask before this component's Awake.
		/// </summary>
		public Simulator GetSimulator () {
			if (simulator == null) {
				simulator = new Simulator();
			}
			return simulator;
		}
	}
}
