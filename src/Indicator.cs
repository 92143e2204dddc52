/*
 * A pooled indicator effect that registers itself with EffectsPool on Awake. Enabling plays
 * showIndicator and then queues showingIndicator. Disabling cross-fades to hideIndicator and then
 * queues hidingIndicator. SetPosition moves the indicator and turns it to the main camera's yaw.
 */
using UnityEngine;

public class Indicator : ObjectPoolItem, IEffect
{
	private Transform tf;
	private Animation legacyAnimation;
	public AnimationClip hideIndicator;
	public AnimationClip hidingIndicator;
	public AnimationClip showIndicator;
	public AnimationClip showingIndicator;

	[Range(0,1)]
	public float crossfadeTime;

	private void Awake()
	{
		Singleton<EffectsPool>.Instance.Register(this);

		legacyAnimation = GetComponent<Animation>();
		tf = transform;
	}

	private void OnEnable()
	{
		legacyAnimation.Play(showIndicator.name);
		legacyAnimation.PlayQueued(showingIndicator.name);
	}

	private void OnDisable()
	{
		legacyAnimation.CrossFade(hideIndicator.name, crossfadeTime);
		legacyAnimation.PlayQueued(hidingIndicator.name);
	}

	private void FaceCamera()
	{
		Quaternion cameraRotation = Singleton<MainCamera>.Instance.Cam.transform.rotation;
		tf.SetEulerY(cameraRotation.eulerAngles.y);	
	}
	
	public void SetPosition(Vector3 position)
	{
		tf.position = position;
		FaceCamera();
	}
}
