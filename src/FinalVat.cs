/*
 * A vat that reacts to its first accepted missile hit by cross-fading to the break clip, playing
 * the glass sound, stopping being aimable and fading out its running sound. The second vat broken,
 * counted across all instances, enables FinalLevelSequence.
 */
using UnityEngine;

public class FinalVat : MonoBehaviour, IMissileReceiver, IVisualNoiseMaker, IAudibleNoiseMaker
{
	/// <summary>
	/// Static count shared by every FinalVat; destroying any instance resets it to zero.
	/// </summary>
	private static int hitCount;
	public ImpactSoundClip ImpactSound { get { return ImpactSoundClip.Electricity; } }

    private Aimable aimable;
	[Header("References")]
    public Animation legacyAnimation;
	public PartialBounds partialBounds;

	[Header("Animations")]
	public AnimationClip breakFinalVAT;
	public float crossFadeLength;
	
	[Header("SFX")]
	public AudioSource breakGlass;
	public SmartAudioSource running;

	private void Awake()
	{
		aimable = GetComponent<Aimable>();
	}

	private void OnDestroy()
	{
		hitCount = 0;
	}

	public void GetHit()
	{
		if (partialBounds != null && !partialBounds.enabled)
			return;

		// Once the clip is breakFinalVAT, further hits on this vat are ignored, so each vat adds
		// at most one to hitCount.
		if (legacyAnimation.clip != breakFinalVAT)
		{
			legacyAnimation.clip = breakFinalVAT;
			legacyAnimation.CrossFade(breakFinalVAT.name, crossFadeLength);            

			breakGlass.Play();
			aimable.enabled = false;
			hitCount++;
			if (hitCount >= 2)
				Singleton<FinalLevelSequence>.Instance.enabled = true;
			if (running != null && running.isPlaying)
				running.FadeOut();
		}
	}
	public void MakeVisualNoise()
	{
	}
	public void MakeAudioNoise()
	{
	}
}
