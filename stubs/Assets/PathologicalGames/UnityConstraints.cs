// Replacement for Path-o-logical Games' UnityConstraints: the options shared by the constraint
// components, here only what a constraint does when it has no target.
namespace PathologicalGames {
	public static class UnityConstraints {
		/// <summary>
		/// What a constraint does on a frame when its target is null.
		/// </summary>
		public enum NO_TARGET_OPTIONS {
			/// <summary>
			/// Leaves the transform as it is.
			/// </summary>
			DoNothing,
			/// <summary>
			/// Ignores the missing target and keeps the transform where it is, as when a looked-at
			/// target disappears.
			/// </summary>
			IGNORE,
			/// <summary>
			/// Turns toward the constraint's position, the point a script sets; the constraints'
			/// default.
			/// </summary>
			RESET_5D,
		}
	}
}
