using UnityEngine;
namespace Pathfinding.RVO {
	/** Holds a line/linesegment.
	 */
	public struct Line {
		/** Point on the line */
		public Vector2 point;

		/** Normalized direction of the line */
		public Vector2 dir;
	};
}
