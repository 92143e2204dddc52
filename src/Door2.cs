using UnityEngine;

/// <summary>
/// Animated door that DoorManager opens and closes by ID. The Open animator bool drives the
/// animation; IsOpen follows the animation events, after the nav grid over the door is rebuilt.
/// </summary>
[SelectionBase]
public class Door2 : BaseBehaviour, ISmartDoor, IDebugable
{
	#region Non-member fields

	private Animator animator;
	private BoxCollider doorCollider;
	private IDebug iDebug;

	#endregion

	#region Inspector fields

	[SerializeField][ShowOnly]
	private int id;

	public bool isDebugable;

	/// <summary>
	/// Set when the open or close animation completes.
	/// </summary>
	[ShowOnly]
	public bool isOpen;

	/// <summary>
	/// With useSpark an activator sends its spark here and the spark opens the door; without it
	/// the activator opens the door at once.
	/// </summary>
	public bool useSpark = true;

	public Target target;

	public AudioSource openDoor;
	public AudioSource closeDoor;

	#endregion

	#region Properties

	public int ID { get { return id; } set { id = value; } }
	public GameObject Go { get { return gameObject; } }
	public bool UseSpark { get { return useSpark; } }
	public bool IsOpen { get { return isOpen; } }

	public string Identifier { get { return "Door2"; } }
	public bool IsDebugable { get { return isDebugable; } }

	#endregion

	private void Awake()
	{
		animator = GetComponent<Animator>();
		doorCollider = GetComponentInChildren<BoxCollider>();
		iDebug = GetComponent<IDebug>();
	}

	#region Animation events

	private void OnOpenAnimationComplete()
	{
		UpdateNavGrid();
		isOpen = true;
	}

	private void OnCloseAnimationComplete()
	{
		UpdateNavGrid();
		isOpen = false;
	}

	#endregion

	[ContextMenu("Update navgrid")]
	private void UpdateNavGrid()
	{
		// Without a NavigationManager the grid refresh is skipped.
		if (Singleton<NavigationManager>.Exists)
		{
			Singleton<NavigationManager>.Instance.UpdateNavigationGrid(doorCollider.bounds);
		}
	}

	#region ISmartDoor

	public void Open(bool playSounds)
	{
		if (isDebugable)
		{
			iDebug.Log(this, "Opening");
		}

		animator.SetBool(AnimatorHash.Open, true);
		if (playSounds)
		{
			openDoor.Play();
		}
	}

	public void Close()
	{
		if (!animator.GetBool(AnimatorHash.Open))
		{
			return;
		}

		if (isDebugable)
		{
			iDebug.Log(this, "Closing");
		}

		animator.SetBool(AnimatorHash.Open, false);
		closeDoor.Play();
	}

	/// <summary>
	/// Closes without sound and counts as closed at once, without waiting for the animation.
	/// </summary>
	public void ForceClose()
	{
		animator.SetBool(AnimatorHash.Open, false);

		if (isOpen)
		{
			isOpen = false;
			UpdateNavGrid();
		}
	}

	public Target GetTarget()
	{
		return target;
	}

	public void Reset()
	{
		ForceClose();
	}

	#endregion
}
