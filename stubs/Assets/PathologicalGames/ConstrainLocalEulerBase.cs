// Replacement for Path-o-logical Games' local euler constraint: each frame, after the Updates, holds
// the chosen local euler angles of its transform at set values, for instance to keep a head that a
// look-at constraint turns from tilting.
using UnityEngine;

namespace PathologicalGames {
	/// <summary>
	/// Sets each chosen local euler angle (constrainX/Y/Z) to the matching value of localEuler; the
	/// other angles are left as they are.
	/// </summary>
	public class ConstrainLocalEulerBase : MonoBehaviour {
		public bool constrainX;
		public bool constrainY;
		public bool constrainZ;

		/// <summary>
		/// The local euler angles, in degrees, that the chosen axes are held at.
		/// </summary>
		public Vector3 localEuler;

		private void LateUpdate () {
			Vector3 euler = transform.localEulerAngles;
			if (constrainX) {
				euler.x = localEuler.x;
			}
			if (constrainY) {
				euler.y = localEuler.y;
			}
			if (constrainZ) {
				euler.z = localEuler.z;
			}
			transform.localEulerAngles = euler;
		}
	}
}
