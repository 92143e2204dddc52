/*
 * When a trigger is entered during play while the camera is not following a ninja, this moves the
 * master camera back to the ninja. It can be limited to the current leader, and it can disable its
 * own collider so it fires once.
 */
using UnityEngine;

public class AttachCameraTrigger : MonoBehaviour 
{
	private Collider baseCollider;

	public bool interactOnLeaderOnly;

	public bool enableOnlyOnce;

	public RetractCameraSettings fadeSettings;

	private void Awake()
	{
		baseCollider = GetComponent<Collider>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (Singleton<MasterCamera>.Instance.IsCameraFollowingNinja || !Singleton<GameplayManager>.Instance.IsPlaying)
			return;

		if (interactOnLeaderOnly) 
		{
			IIdentificable iSwitchNinja = other.GetComponent<IIdentificable>();
			if (iSwitchNinja != null) 
			{
				if (Singleton<MinionManager>.Instance.AmICurrent(iSwitchNinja.ID)) 
				{
					Singleton<MasterCamera>.Instance.MoveToNinja();
					if (enableOnlyOnce)
						baseCollider.enabled = false;
				}
			}
		}
		else
		{
			Singleton<MasterCamera>.Instance.MoveToNinja();
			if (enableOnlyOnce)
				baseCollider.enabled = false;
		}
	}
}
