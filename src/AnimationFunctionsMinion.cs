/*
 * Forwards parameterless calls to components on the parent object: it allows noise, deactivates
 * control, and on a fall impact claims two pooled effects at the parent's position, turns off the
 * trail and shakes the camera.
 */
using UnityEngine;

public class AnimationFunctionsMinion : BaseBehaviour
{
	private INoise iNoise;
	private IControllable iControllable;
	private Transform tf;
	private ITrail iTrail;

	void Awake()
	{
		// Every lookup goes through the parent, so this script only works on a child of the object
		// carrying these components.
		tf = transform.parent;
		iNoise = tf.GetComponent<INoise>();
		iControllable = tf.GetComponent<IControllable>();
		iTrail = tf.GetComponent<ITrail>();
	}

	public void MakeNoise()
	{
		iNoise.AllowNoise();
	}

	public void Deactivate()
	{
		iControllable.Deactivate();
	}

	public void FallImpact()
	{
		ShowEnemyEffect showEffect = Singleton<EffectsPool>.Instance.Claim<ShowEnemyEffect>();
		showEffect.SetPosition(tf.position);
		NoiseLampEffect noise = Singleton<EffectsPool>.Instance.Claim<NoiseLampEffect>();
		noise.SetPosition(tf.position);
		noise.SetSize(10.0f);
		// Each effect is positioned and sized before it is enabled.
		noise.enabled = true;
		showEffect.enabled = true;
		iTrail.Enabled = false;
		Singleton<MasterCamera>.Instance.Shake();
	}
}
