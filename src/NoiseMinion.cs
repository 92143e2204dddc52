using UnityEngine;

/// <summary>
/// Footstep noise of a ninja. Each step the animation allows sounds on AudioMinion, louder the faster
/// the ninja moves; a step at or above runSpeed is a running step, which also leaves a noise ring on
/// the floor that guards hear. While disabled (Enabled false, as in ghost mode) steps make no noise.
/// </summary>
public class NoiseMinion : MonoBehaviour, INoise
{
	/// <summary>
	/// Normalized speed from which a step is a running one.
	/// </summary>
	[Range(0f, 1f)]
	public float runSpeed = 0.75f;
	public float noiseSize = 5f;

	private Transform tf;
	private IMoveAgent iMoveAgent;
	private AudioMinion audioMinion;

	public bool Enabled
	{
		set { enabled = value; }
	}

	void Awake()
	{
		tf = transform;
		iMoveAgent = GetComponent<IMoveAgent>();
		audioMinion = GetComponent<AudioMinion>();
	}

	public void AllowNoise()
	{
		if(!enabled)
			return;

		float speed = iMoveAgent.NormalizedSpeed;
		float volume = Mathf.Lerp(audioMinion.footstepMinVol, audioMinion.footsteoMaxVol, speed);
		if(speed < runSpeed)
		{
			audioMinion.PlayWalkFootstep(volume);
			return;
		}

		audioMinion.PlayRunFootstep(volume);
		NoiseMinionEffect noise = Singleton<EffectsPool>.Instance.Claim<NoiseMinionEffect>();
		noise.SetPosition(tf.position);
		noise.SetSize(noiseSize);
		noise.enabled = true;
	}
}
