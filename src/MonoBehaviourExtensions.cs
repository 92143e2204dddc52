/*
 * Extension methods that set a MonoBehaviour's enabled flag only when the reference is not null,
 * which under Unity's equality also skips destroyed components.
 */
using UnityEngine;

public static class MonoBehaviourExtensions {

	public static void SafeState(this MonoBehaviour monoBehaviour, bool enabled) {
		if (monoBehaviour != null)
			monoBehaviour.enabled = enabled;
	}
	public static void SafeEnable(this MonoBehaviour monoBehaviour) {
		if (monoBehaviour != null)
			monoBehaviour.enabled = true;
	}
	public static void SafeDisable(this MonoBehaviour monoBehaviour) {
		if (monoBehaviour != null)
			monoBehaviour.enabled = false;
	}
}

public class MonoBehaviourState : MonoBehaviour {
}
