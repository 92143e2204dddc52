/*
 * A noise source triggered once per hit. GetHit rewinds and replays the legacy animation and
 * enables the component, while the visual noise-lamp effect and the audio are started by the
 * separate public MakeVisualNoise and MakeAudioNoise methods. Guards get walk targets through
 * GetWalkPosition, which hands each notice one free walkPositions entry, marks it in
 * walkAcknowledges and falls back to noisePosition when none is free. DiscardNoisePosition frees
 * the entry, and Reset clears all claims.
 */
using UnityEngine;
using System.Collections.Generic;

public class SingleNoiseMaker : MonoBehaviour, IMissileReceiver, IVisualNoiseMaker, IAudibleNoiseMaker, INoiseOwner, IResetable, ILikeable
{
    public Animation animationLegacy;
    public AudioSource audioSource;

    public Transform noisePosition;
    public float noiseSize;

    [Header("Positions to walk to")]
    [Tooltip("Leave empty if the feature is not used. The order of items is crusial")]
    public Transform[] walkPositions;
    [Tooltip("Self-explanatory dumkopf!")]
    public bool attractToClosestPosition;
    [Tooltip("If enabled, guard will rotate to it when investigating")]
    public bool isLikeable;

    [Header("Debug")]
    [SerializeField]
    private bool[] walkAcknowledges;

    private List<INotice> assignedNotices = new List<INotice>(5);

    public bool IsLikeable
    {
        get { return isLikeable; }
    }

    public ImpactSoundClip ImpactSound { get { return ImpactSoundClip.Electricity; } }

    private void Awake()
    {
        // The array is rebuilt here so its length matches walkPositions and every entry starts
        // free.
        walkAcknowledges = new bool[walkPositions.Length];
    }
    
    public void GetHit()
    {
        animationLegacy.Rewind();
        animationLegacy.Play();
        enabled = true;
    }

    public void MakeVisualNoise()
    {
        NoiseLampEffect noiseEffect = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
        // There is no fallback here, so noisePosition must be assigned.
        noiseEffect.SetPosition(noisePosition.position);
        noiseEffect.SetSize(noiseSize);
        noiseEffect.SetOwner(transform);
        noiseEffect.SetNoiseOwner(this);
        noiseEffect.enabled = true;
    }

    public void MakeAudioNoise()
    {
        audioSource.Play();
    }

    public Transform GetWalkPosition(INotice iNotice, Vector3 guardPosition)
    {
        if (assignedNotices.Contains(iNotice)) return null;
        assignedNotices.Add(iNotice);

        float shortestSqrDistance = float.PositiveInfinity;
        int shortestIndex = -1;
        // Example with attractToClosestPosition on: free slots 0 and 1 at squared XZ distances 9
        // and 4 give slot 1. With it off, the first free slot, 0, is taken.
        for (int i = 0; i < walkAcknowledges.Length; i++)
        {
            if (!walkAcknowledges[i])
            {
                if (attractToClosestPosition)
                {
                    float sqrDistance = guardPosition.SquareDistanceXZ(walkPositions[i].position);
                    if (sqrDistance < shortestSqrDistance)
                    {
                        shortestIndex = i;
                        shortestSqrDistance = sqrDistance;
                    }
                }
                else
                {
                    shortestIndex = i;
                    break;
                }
            }
        }

        if (shortestIndex != -1)
        {
            walkAcknowledges[shortestIndex] = true;
            return walkPositions[shortestIndex];
        }
        return noisePosition;
    }

    public void DiscardNoisePosition(Transform position, INotice iNotice)
    {
        // The notice is unregistered before the noisePosition check, so it can ask again even
        // after holding the fallback.
        if (assignedNotices.Contains(iNotice)) assignedNotices.Remove(iNotice);
        if (noisePosition == position)
        {
            Debug.Log("NoisePosition equals position");
            return;
        }

        // Only the first matching slot is freed, and a position not in walkPositions changes
        // nothing.
        for (int i = 0; i < walkPositions.Length; i++)
        {
            if (walkPositions[i] == position)
            {
                walkAcknowledges[i] = false;
                return;
            }
        }
    }

    public void Reset()
    {
        assignedNotices.Clear();
        for (int i = 0; i < walkAcknowledges.Length; i++)
        {
            walkAcknowledges[i] = false;
        }
    }
}
