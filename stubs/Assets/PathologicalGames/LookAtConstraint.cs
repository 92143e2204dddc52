// Replacement for Path-o-logical Games' LookAtConstraint: each frame, after the Updates, turns its
// transform to face the target, or with no target acts as noTargetMode says.
using UnityEngine;

namespace PathologicalGames {
	/// <summary>
	/// Points the transform's forward axis at target, or at position when there is no target and
	/// noTargetMode is RESET_5D (the default, so a script can steer it by position alone).
	/// </summary>
	public class LookAtConstraint : MonoBehaviour {
		/// <summary>
		/// The transform to look at; null leaves the choice to noTargetMode.
		/// </summary>
		public Transform target;

		/// <summary>
		/// The world point looked at while there is no target and noTargetMode is RESET_5D.
		/// </summary>
		public Vector3 position;

		public UnityConstraints.NO_TARGET_OPTIONS noTargetMode = UnityConstraints.NO_TARGET_OPTIONS.RESET_5D;

		private void LateUpdate () {
			Vector3 lookAtPoint;
			if (target != null) {
				lookAtPoint = target.position;
			} else if (noTargetMode == UnityConstraints.NO_TARGET_OPTIONS.RESET_5D) {
				lookAtPoint = position;
			} else {
				return;
			}

			// A point on the transform itself gives no direction, so the rotation stays.
			Vector3 direction = lookAtPoint - transform.position;
			if (direction.sqrMagnitude < 1e-8f) {
				return;
			}
			transform.rotation = NextRotation(transform.rotation, Quaternion.LookRotation(direction, Vector3.up));
		}

		/// <summary>
		/// The rotation to use this frame on the way from current to the look rotation: here the
		/// look rotation itself.
		/// </summary>
		protected virtual Quaternion NextRotation (Quaternion current, Quaternion lookRotation) {
			return lookRotation;
		}
	}
}
