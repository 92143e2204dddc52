using UnityEngine;

public static class ColliderExtensions {

	/// <summary>
	/// Unity's null check also covers destroyed colliders, so those are skipped silently.
	/// </summary>
	public static void SafeDisable(this Collider collider) {
		if (collider != null)
			collider.enabled = false;
	}
}
