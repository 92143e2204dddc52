/*
 * Runs a looping noise source. Once hit, it plays its audio and hit animation and keeps spawning
 * pooled noise-lamp effects at a fixed interval until the audio stops, then disables itself. The
 * enabled state doubles as the running flag: OnEnable starts the hit, Update turns the component
 * off when playback ends, and OnDisable stops the audio, returns to the idle clip and clears the
 * walk-slot bookkeeping. Guards that notice the noise ask for a walk target through
 * GetWalkPosition and hand it back with DiscardNoisePosition. walkAcknowledges marks which
 * walkPositions entries are taken, and assignedNotices holds the notices already served.
 */
using UnityEngine;
using System.Collections.Generic;

[SelectionBase]
public class ContinuousNoiseMaker : MonoBehaviour, IMissileReceiver, IVisualNoiseMaker, ILoveable, INoiseOwner, IResetable
{
    private Transform tf;
    private Animation legacyAnimation;

    public Transform noisePosition;

    public Transform[] walkPositions;
    [SerializeField]
    private bool[] walkAcknowledges;
    [Range(1f, 10f)]
    public float noiseSize;

    public AudioSource audioSource;
    private List<INotice> assignedNotices = new List<INotice>(5);

    public bool isLoveable;
    public bool attractToClosestPosition;
    public float timeBetweenNoises;
    /// <summary>
    /// This negative offset trims the tail of the clip, so noises stop this many seconds before the
    /// audio ends.
    /// </summary>
    [Range(-10f, 0f)]
    public float stopNoiseOffset;

    private float timeBetweenNoisesCnt;

    public bool IsLoveable
    {
        get { return isLoveable; }
        set { isLoveable = value; }
    }

    public bool IsShowingLove
    {
        // This is true while the component runs, which lasts as long as its audio plays.
        get { return enabled; }
    }

    [Header("Animation settings")]
    [Range(0f, 1f)]
    public float crossfadeLength;
    public AnimationClip idleNoiseMaker;
    public AnimationClip hitNoiseMaker;

    public ImpactSoundClip ImpactSound { get { return ImpactSoundClip.Electricity; } }

    private void Awake()
    {
        tf = transform;
        legacyAnimation = GetComponent<Animation>();
        // The array is sized from walkPositions at startup, which discards any serialized values.
        // Each index pairs with the walkPositions entry at the same index.
        walkAcknowledges = new bool[walkPositions.Length];
    }

    private void OnEnable()
    {
        GetHit();
        timeBetweenNoisesCnt = 0f;
        audioSource.pitch = 1f;
    }

    private void Update()
    {
        timeBetweenNoisesCnt += Time.deltaTime;
        // Example: with a clip length of 5 s and a stopNoiseOffset of -1, the test is time - 5 <=
        // -1, so noises fire only while playback is at or before 4 s.
        if (timeBetweenNoisesCnt >= timeBetweenNoises
            && (audioSource.time - audioSource.clip.length) <= stopNoiseOffset
            && audioSource.isPlaying)
        {
            MakeVisualNoise();
            timeBetweenNoisesCnt = 0f;
        }
        // The pitch follows the time scale so the sound slows down or speeds up with the game.
        if (!Mathf.Approximately(Time.timeScale, audioSource.pitch))
        {
            audioSource.pitch = Time.timeScale;
        }

        if (!audioSource.isPlaying) enabled = false;
    }

    private void OnDisable()
    {
        if (audioSource != null) audioSource.Stop();
        if (legacyAnimation != null) legacyAnimation.CrossFade(idleNoiseMaker.name, crossfadeLength);
        // Reset is skipped when the object itself is being deactivated.
        if (gameObject.activeInHierarchy) Reset();
    }

    public void GetHit()
    {
        enabled = true;
        legacyAnimation.CrossFade(hitNoiseMaker.name, crossfadeLength);
        if (audioSource && !audioSource.isPlaying) audioSource.Play();
    }

    public void MakeVisualNoise()
    {
        NoiseLampEffect noiseEffect = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
        if (noisePosition == null)
        {
            Debug.LogWarning("No noise position available, using root");
            noiseEffect.SetPosition(transform.position);
        }
        else noiseEffect.SetPosition(noisePosition.position);
        noiseEffect.SetOwner(tf);
        noiseEffect.SetSize(noiseSize);
        noiseEffect.SetNoiseOwner(this);
        noiseEffect.enabled = true;
    }

    public Transform GetWalkPosition(INotice iNotice, Vector3 guardPosition)
    {
        // A notice gets at most one answer until it is discarded or Reset runs, and repeat
        // requests return null.
        if (assignedNotices.Contains(iNotice)) return null;
        assignedNotices.Add(iNotice);

        float shortestSqrDistance = float.PositiveInfinity;
        int shortestIndex = -1;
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
        // This line is reached when every slot is taken or there are none, and the notice stays
        // registered anyway.
        return noisePosition;
    }

    public void DiscardNoisePosition(Transform position, INotice iNotice)
    {
        // Returning here leaves the notice in assignedNotices, so it keeps getting null until
        // Reset runs.
        if (noisePosition == position)
        {
            Debug.Log("NoisePosition equals position");
            return;
        }
        if (assignedNotices.Contains(iNotice)) assignedNotices.Remove(iNotice);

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
