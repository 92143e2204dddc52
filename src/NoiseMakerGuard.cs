/*
 * Emits a noise effect at this object's position over and over, once on enable and again each time
 * frameSkip reports its target reached in Update; each noise is a new effect claimed from the
 * shared pool.
 */
using UnityEngine;

public class NoiseMakerGuard : MonoBehaviour 
{
    private Transform tf;
    public FrameSkip frameSkip;
    private NoiseLampEffect noiseLampEffect;
    private INotice iNotice;
    public float noiseSize = 5f;

    private void Awake()
    {
	    tf = transform;
        iNotice = GetComponent<INotice>();
	}
	
	private void OnEnable()
    {
        MakeNoise();
        // The reset comes after the enable-time noise, so the next one waits a full interval from
        // it.
        frameSkip.Reset();
	}

    private void Update()
    {
        if (frameSkip.IsTargetReached(Time.deltaTime)) MakeNoise();
    }

    /// <summary>
    /// Makes a noise
    /// </summary>
    private void MakeNoise()
    {
        noiseLampEffect = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
        noiseLampEffect.FollowOwner = false;
        noiseLampEffect.SetOwner(tf);
        noiseLampEffect.SetDenyNotice(iNotice);
        noiseLampEffect.SetSize(noiseSize);
        noiseLampEffect.SetPosition(tf.position);
        noiseLampEffect.enabled = true;
    }
}
