/*
 * Switches a neon prop on when something enters its trigger, using the component's enabled flag as
 * the on state. OnEnable cross-fades to clip 1, turns on the linked behaviours, objects and
 * ambient sources, and can play a sound; OnDisable cross-fades back to clip 0. Entry and exit can
 * be limited to the current leader minion, and exit only switches the prop off when
 * disableOnExitTrigger is set.
 */
using UnityEngine;

[SelectionBase]
public class NeonJeremy : MonoBehaviour, IResetable {
	
	Animation legacyAnimation;
	Collider baseCollider;
	AudioSource audioSource;
	
	public bool interactOnLeaderOnly;
	public bool disableOnExitTrigger;
	public bool enableOnlyOnce;
	public bool playAudio;
	
	public AnimationClip[] animClips;
	public float animFadeLength;
	
	public MonoBehaviour[] enableWhenTriggered;
	public GameObject[] enableGameobjectWhenTriggered;
	public AmbientAudioSource[] enableAmbientAudioSourceWhenTriggered;

	void Awake() {
		legacyAnimation = GetComponent<Animation>();
		baseCollider = GetComponent<Collider>();
		audioSource = GetComponent<AudioSource>();
	}
	
	void OnEnable() {
		legacyAnimation.CrossFade(animClips[1].name, animFadeLength);
		EnableExternal();
		
		// Skips Play when the sound is already playing, so re-enabling does not restart it.
		if (playAudio && audioSource != null && !audioSource.isPlaying) audioSource.Play();
	}
	
	void OnDisable() {
		// With enableOnlyOnce, the first switch-off also disables the trigger collider, so it
		// cannot be triggered again.
		if (enableOnlyOnce) baseCollider.enabled = false;
		
		legacyAnimation.CrossFade(animClips[0].name, animFadeLength);
	}
	
	/// <summary>
	/// Unity also sends trigger messages to disabled MonoBehaviours, which is what lets this
	/// callback switch the component on.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if (interactOnLeaderOnly) {
			IIdentificable iIdentificable = other.GetComponent<IIdentificable>();
			
			if (iIdentificable != null && Singleton<MinionManager>.Instance.AmICurrent(iIdentificable.ID)) enabled = true;
			
		} else enabled = true;
	}
	
	void OnTriggerExit(Collider other) {
		if (disableOnExitTrigger) {
			if (interactOnLeaderOnly) {
				IIdentificable iIdentificable = other.GetComponent<IIdentificable>();
				
				if (iIdentificable != null && Singleton<MinionManager>.Instance.AmICurrent(iIdentificable.ID)) enabled = false;
			} else enabled = false;
		}
	}
	
	/// <summary>
	/// Linked items are only ever turned on here; OnDisable and Reset leave them on.
	/// </summary>
	void EnableExternal() {
		if (enableWhenTriggered != null) {
			for (int i = 0; i < enableWhenTriggered.Length; i++) {
				enableWhenTriggered[i].SafeEnable();
			}
		}
		
		if (enableGameobjectWhenTriggered != null) {
			for (int i = 0; i < enableGameobjectWhenTriggered.Length; i++) {
				if (enableGameobjectWhenTriggered[i] != null) enableGameobjectWhenTriggered[i].SetActive(true);
			}
		}
		
		if (enableAmbientAudioSourceWhenTriggered != null) {
			for (int i = 0; i < enableAmbientAudioSourceWhenTriggered.Length; i++) {
				if (enableAmbientAudioSourceWhenTriggered[i] != null) enableAmbientAudioSourceWhenTriggered[i].FadeIn();
			}
		}
	}
	
	public void Reset() {
		// OnDisable runs only if the component was enabled, so the explicit cross-fade also covers
		// the case where it was already off.
		enabled = false;
		legacyAnimation.CrossFade(animClips[0].name, animFadeLength);
	}
}
