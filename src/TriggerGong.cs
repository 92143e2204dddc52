/*
 * Base class for gongs: PlayAnimation rewinds, plays the hit clip, then queues the idle clip after
 * it.
 */
using UnityEngine;

public class TriggerGong : MonoBehaviour {
	public Animation legacyAnimation;
	public AnimationClip idleAnim;
	public AnimationClip hitAnim;

	public Gong gong;

	protected void PlayAnimation () {
		legacyAnimation.Rewind();
		legacyAnimation.Play(hitAnim.name);
		legacyAnimation.PlayQueued(idleAnim.name);
	}
}
