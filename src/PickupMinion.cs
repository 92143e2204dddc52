using UnityEngine;

/// <summary>
/// The ninja's part that meets the other ninjas (through its DetectionMinionCollider): when the
/// current ninja touches a ninja left behind in a container, that container's group is picked up
/// and joins the wheel again. Off while the ninja dies, and while the level is not playing or the
/// tutorial has turned pickups off.
/// </summary>
public class PickupMinion : MonoBehaviour, IDetectingIdentificable, IGroupable, IPickupGroup
{
	private IIdentificable iIdentificable;

	public bool Enabled
	{
		set { enabled = value; }
	}

	private void Awake()
	{
		iIdentificable = GetComponent<IIdentificable>();
	}

	/// <summary>
	/// DragManager ignores a ninja that is on the wheel already.
	/// </summary>
	public void Detected(IIdentificable iIdentificable, IGroupable iGroupable)
	{
		if (!enabled || iIdentificable == null)
		{
			return;
		}
		if (!Singleton<GameplayManager>.Instance.IsPlaying || !Singleton<GameplayManager>.Instance.useMinionPickup)
		{
			return;
		}
		if (!Singleton<MinionManager>.Instance.AmICurrent(this.iIdentificable.ID))
		{
			return;
		}
		Singleton<DragManager>.Instance.JoinWheel(iIdentificable.ID);
	}
}
