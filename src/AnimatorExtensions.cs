using UnityEngine;

public static class AnimatorExtensions {

	/// <summary>
	/// Healthy means assigned, not destroyed, active and enabled, and bound to its controller, so
	/// its parameters can be set.
	/// </summary>
	public static bool IsHealthy(this Animator animator) {
		return animator != null && animator.isActiveAndEnabled && animator.isInitialized;
	}

	/// <summary>
	/// True while the state with this short name hash is current on the layer; a transition into
	/// it does not count yet.
	/// </summary>
	public static bool IsCurrentAnimation(this Animator animator, int hash, int layer = AnimatorSetup.LAYER_DEFAULT) {
		return animator.GetCurrentAnimatorStateInfo(layer).shortNameHash == hash;
	}

	public static bool IsAnimationComplete(this Animator animator, int hash, int layer = AnimatorSetup.LAYER_DEFAULT) {
		return animator.GetCurrentAnimatorStateInfo(layer).IsAnimationComplete(hash);
	}

	/// <summary>
	/// Complete means that state is current and has played at least once through; a looping state
	/// stays complete after its first loop.
	/// </summary>
	public static bool IsAnimationComplete(this AnimatorStateInfo state, int hash) {
		return state.shortNameHash == hash && state.normalizedTime >= 1f;
	}
}
