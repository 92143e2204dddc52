/*
 * A gong that spawns a pooled noise-lamp effect with itself as owner and plays its sound at a
 * randomized pitch. As the noise owner, it hands out walk positions one per request and marks each
 * as taken until DiscardNoisePosition frees it. Once all walk positions are taken, it falls back
 * to the noise position.
 */
using UnityEngine;

[SelectionBase]
public class Gong : MonoBehaviour, IVisualNoiseMaker, IAudibleNoiseMaker, INoiseOwner
{
	public AudioSource audioSource;
	[Header("Noise properties")]
    public Transform noisePosition;
    public float noiseSize;
    public Transform[] walkPositions;
    [SerializeField]
    private bool[] walkAcknowledges;

	private void Awake()
	{
		// Sized to walkPositions at startup, so every position begins unclaimed regardless of
		// serialized values.
		walkAcknowledges = new bool[walkPositions.Length];
	}

    [ContextMenu("Make Visual Noise")]
    // makes gong make visual noise
    public void MakeVisualNoise()
    {
        NoiseLampEffect noiseLampEffect = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
        noiseLampEffect.SetSize(noiseSize);
        noiseLampEffect.SetPosition(noisePosition.position);
        noiseLampEffect.SetOwner(transform);
        noiseLampEffect.SetNoiseOwner(this);
        noiseLampEffect.enabled = true;
    }

	public void MakeAudioNoise()
	{
		audioSource.PlayWithRandomPitch(.92f, 1.08f);
	}

	public Transform GetWalkPosition(INotice iNotice, Vector3 guardPosition)
    {
        // Returns the first free slot. For example, with two walk positions, three requests get
        // positions 0, 1, then noisePosition.
        for (int i = 0; i < walkAcknowledges.Length; i++)
        {
            if (!walkAcknowledges[i])
            {
                walkAcknowledges[i] = true;
                return walkPositions[i];
            }
        }
        return noisePosition;
    }

    public void DiscardNoisePosition(Transform position, INotice iNotice)
    {
        // IF NOT WALK POSITION
        if (noisePosition == position)
            return;

        // FREE ACKNOWLEDGE FROM WALK POSITION
        for (int i = 0; i < walkPositions.Length; i++)
            if (walkPositions[i] == position)
            {
                walkAcknowledges[i] = false;
                return;
            }
    }
}
