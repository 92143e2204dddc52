/*
 * A one-shot noise source. A missile hit or any collider entering its trigger fires the Animator's
 * Enabled trigger, spawns a pooled noise-lamp effect at noisePosition (or at the root when that is
 * unset), and plays the optional audio source.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class NoiseMaker : MonoBehaviour, IMissileReceiver, IVisualNoiseMaker
{
    private Transform tf;
    private Animator animator;

    public Transform noisePosition;

    [Range(1f, 10f)]
    public float noiseSize;
    public AudioSource audioSource;

    public ImpactSoundClip ImpactSound { get { return ImpactSoundClip.Electricity; } }

    private void Awake()
    {
        tf = transform;
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Any collider counts, since nothing about other is checked.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        GetHit();
    }

    public void GetHit()
    {
        animator.SetTrigger(AnimatorHash.Enabled);
        MakeVisualNoise();
        if (audioSource)
        {
            // Play restarts the clip if it is already playing.
            audioSource.Play();
        }
    }

    public void MakeVisualNoise()
    {
        NoiseLampEffect noiseEffect = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
        if (!noisePosition)
        {
            Debug.LogWarning("No noise position available, using root");
            noiseEffect.SetPosition(transform.position);
        }
        else noiseEffect.SetPosition(noisePosition.position);
        noiseEffect.SetOwner(tf);
        noiseEffect.SetSize(noiseSize);
        noiseEffect.enabled = true;
    }
}
