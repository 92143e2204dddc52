using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two containers beside the wheel where the heads of the ninjas left behind wait. Each container
/// is a button (a tap swaps its group with the wheel's) holding slots 0 to 2 for the heads it keeps.
/// </summary>
public class ContainerManager : Singleton<ContainerManager>
{
	public Button container0;
	public Button container1;

	/// <summary>
	/// Slot 0 is where a single head sits; a group fills the slots in order.
	/// </summary>
	public RectTransform[] slots0;
	public RectTransform[] slots1;

	private void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// A container that is not interactable ignores taps; its heads stay where they are.
	/// </summary>
	public void SetInterractable(int containerID, bool interactable)
	{
		GetContainer(containerID).interactable = interactable;
	}

	/// <summary>
	/// The slot's position on screen, for heads placed by position rather than by transform.
	/// </summary>
	public Vector2 GetPosition(int containerID, int slot)
	{
		return GetTransform(containerID, slot).position;
	}

	public RectTransform GetTransform(int containerID, int slot)
	{
		return containerID == 0 ? slots0[slot] : slots1[slot];
	}

	private Button GetContainer(int containerID)
	{
		return containerID == 0 ? container0 : container1;
	}
}
