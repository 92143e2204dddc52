// Replacement for Path-o-logical Games' SmoothLookAtConstraint: a LookAtConstraint that turns toward
// its look direction gradually, at speed.
using UnityEngine;

namespace PathologicalGames {
	/// <summary>
	/// Like LookAtConstraint, but each frame covers Time.deltaTime * speed of the remaining turn, so
	/// the turn eases out; a higher speed turns faster.
	/// </summary>
	public class SmoothLookAtConstraint : LookAtConstraint {
		public float speed = 1f;

		protected override Quaternion NextRotation (Quaternion current, Quaternion lookRotation) {
			return Quaternion.Slerp(current, lookRotation, Time.deltaTime * speed);
		}
	}
}
