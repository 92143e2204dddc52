/*
 * Acts as a noise source and missile target. It spawns a pooled lamp-noise effect at
 * noisePosition, plays its audio, and hands out walk positions to whoever notices it.
 * walkAcknowledges marks which walkPositions are taken: GetWalkPosition reserves the first free
 * one and DiscardNoisePosition frees it again, so callers should release the position they were
 * given. A hit fires the animator's Enabled trigger.
 */
using UnityEngine;

public class Marquis : MonoBehaviour, IVisualNoiseMaker, IAudibleNoiseMaker, INoiseOwner, IMissileReceiver {
	
	Animator animator;
	public AudioSource audioSource;
	
	[Header("Noise properties")]
	public Transform noisePosition;
	public float noiseSize;
	
	public Transform[] walkPositions;
	
	[SerializeField]
	bool[] walkAcknowledges;
	
	
	public ImpactSoundClip ImpactSound{get{return ImpactSoundClip.Electricity;}}
	
	void Awake() {
		// Reallocated here so every slot starts free and matches walkPositions in length, whatever
		// was serialized.
		walkAcknowledges = new bool[walkPositions.Length];
		animator = GetComponent<Animator>();
	}
	
	public void MakeVisualNoise() {
		NoiseLampEffect noise = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
		noise.SetSize(noiseSize);
		noise.SetPosition(noisePosition.position);
		noise.SetOwner(transform);
		noise.SetNoiseOwner(this);
		noise.enabled = true;
	}
	
	public void MakeAudioNoise() {
		if (audioSource != null) audioSource.Play();
	}
	
	
	/// <summary>
	/// With three walk positions, the first three callers get slots 0, 1 and 2, and a fourth gets
	/// noisePosition until one is discarded. The arguments are not read.
	/// </summary>
	public Transform GetWalkPosition(INotice iNotice, Vector3 guardPosition) {
        for (int i = 0; i < walkAcknowledges.Length; i++) {
        	if (!walkAcknowledges[i]) {
				Debug.Log(i);
        		walkAcknowledges[i] = true;
        		return walkPositions[i];
        	}
        }
		
		return noisePosition;
	}
	
	public void DiscardNoisePosition(Transform position, INotice iNotice) {
		// noisePosition is the shared fallback and is never reserved, so there is nothing to free.
		if (noisePosition == position) return;
		
		for (int i = 0; i < walkPositions.Length; i++) {
			if (walkPositions[i] == position) {
				walkAcknowledges[i] = false;
				return;
			}
		}
	}
	
	public void GetHit() {
		animator.SetTrigger(AnimatorHash.Enabled);
	}
}
