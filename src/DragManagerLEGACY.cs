/*
 * Tracks which head IDs sit on a rotating wheel and which are parked in one of two side
 * containers, and moves heads between them on drag, double-click and container-button input. Start
 * registers every LogicHeadUI in the scene, feeding each base angle to AngleHandler, and then
 * hands every head the resulting angle limits. A press picks the head at a wheel position; a
 * second press within doubleClickTime sends every other wheel head to an empty container instead
 * of dragging. Most changes end in ReOrderWheel, which sorts wheelIDs by head position and
 * refreshes draw order, highlighting and minion control. currentHead and isRearranging together
 * form IsOperating, which blocks new drags while a change is in progress.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class DragManagerLEGACY : Singleton<DragManagerLEGACY>
{	
	// ---------------------------------------------------------------------------------------------------------/
	//  --- Variables ---
	// ---------------------------------------------------------------------------------------------------------/

	// fields 
	public bool isRearranging;
	/// <summary>
	/// Seconds after a drag start during which another drag start is treated as a double-click.
	/// </summary>
	public float doubleClickTime;
	/// <summary>
	/// Delay before canActionButton turns true again after a drag end, a release or a double-click.
	/// </summary>
	public float disableActionButtonTime;
	public int currentId;
	private bool canDoubleClick;
	/// <summary>
	/// Holds the running AllowDoubleClick coroutine so DoubleClick can stop the window early.
	/// </summary>
	private IEnumerator allowDoubleClick;
	private bool canActionButton;
	/// <summary>
	/// Filled by Register; every lookup by ID scans it in order, and OnEndDrag uses the
	/// RectTransform of its first entry to normalize drag deltas.
	/// </summary>
	public List<GameObject> allHeads;

	
	// ---------------------------------------------------------------------------------------------------------/
	

	// property
	public bool IsDragging 
	{
		get { return currentHead != null; }
	}
	
	public bool IsOperating 
	{
		get { return IsDragging || isRearranging; }
	}

	public List<int> ActiveMinions
	{
		// Returns the live list, not a copy, so a caller that changes it changes the wheel itself.
		get { return wheelIDs; }
	}
	
	public bool CanActionButton
	{
		get { return canActionButton; }
	}

	public List<int> InactiveMinions
	{
		get
		{
			// Builds a new list on each call, container 0 first; containers {3} and {1, 2} give
			// {3, 1, 2}.
			List<int> totalInactiveIDs = new List<int>();
			totalInactiveIDs.AddRange(containerIDs0);
			totalInactiveIDs.AddRange(containerIDs1);
			return totalInactiveIDs;
		}
	}

	// ---------------------------------------------------------------------------------------------------------/
	
	
	[ShowOnly, SerializeField] List<int> freeWheelIDs = new List<int>();
	/// <summary>
	/// Heads currently on the wheel; after ReOrderWheel, index i holds the head at position i.
	/// </summary>
	[ShowOnly, SerializeField] List<int> wheelIDs = new List<int>();
	/// <summary>
	/// A container counts as occupied as soon as it holds one ID, so ExitWheel and ExitWheelGroup
	/// only fill an empty one.
	/// </summary>
	[ShowOnly, SerializeField] List<int> containerIDs0;
	[ShowOnly, SerializeField] List<int> containerIDs1;
	/// <summary>
	/// IDs added through RegisterMinion; off position 0 these heads are deselected, while other
	/// wheel heads are hidden.
	/// </summary>
	[ShowOnly, SerializeField] List<int> registeredIDs = new List<int>();
	/// <summary>
	/// The head being dragged; non-null means IsDragging is true.
	/// </summary>
	public GameObject currentHead;

	// ---------------------------------------------------------------------------------------------------------/
	
	void Awake ()
	{
		canActionButton = true;
	}
	
	void Start()
	{		
		// Registration must come first, because it fills allHeads and adds the angles that
		// AngleHandler's range is built from.
		FindAndInitializeHeads();
		AssignAngleLimits();
	}

	// ---------------------------------------------------------------------------------------------------------/
	// --- World ---
	// ---------------------------------------------------------------------------------------------------------/
	
	IEnumerator AllowDoubleClick()
	{
		canDoubleClick = true;
		// canDoubleClick stays true only for this window; a drag start inside it takes the
		// double-click path.
		yield return new WaitForSeconds(doubleClickTime);
		canDoubleClick = false;
	}	
	
	IEnumerator AllowActionButtonAfterSeconds()
	{
		yield return new WaitForSeconds(disableActionButtonTime);
		canActionButton = true;
	}
	
	void FindAndInitializeHeads()
	{
		LogicHeadUI[] logicHeadsArr = FindObjectsOfType<LogicHeadUI>();
		foreach (LogicHeadUI logicHead in logicHeadsArr)
		{
			Register(logicHead.gameObject, logicHead.initialPosition, logicHead.GetComponent<IRotatableUI>().BaseAngle);
		}
	}

	void AssignAngleLimits()
	{
		foreach (GameObject dragableObject in allHeads)
		{
			// GetRange is called once per head, after all angles have been added in
			// FindAndInitializeHeads.
			dragableObject.GetComponent<IRotationCalculatorUI>().AngleLimits = Singleton<AngleHandler>.Instance.GetRange();
		}
	}
	
	/// <summary>
	/// Returns null when no registered head has this ID; most callers use the result directly, so
	/// the ID must be registered.
	/// </summary>
	GameObject GetHeadWithID (int id) 
	{
		foreach (GameObject dragableObject in allHeads)
		{
			IIdentificableUI identificable = dragableObject.GetComponent<IIdentificableUI>();
			if (identificable.ID == id)
			{
				return dragableObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Only wheel heads are searched, so a position with no wheel head yields null, which
	/// OnBeginDrag and OnEndDrag test for.
	/// </summary>
	GameObject GetHeadWithPosition (int position) 
	{
		foreach (int wheelID in wheelIDs)
		{
			GameObject dragableObject = GetHeadWithID(wheelID);
			IPositionableUI positionable = dragableObject.GetComponent<IPositionableUI>();
			if (positionable.CurrentPosition == position)
			{
				return dragableObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps wheelIDs order; for wheel {1, 4, 7} and id 4 the result is {1, 7}.
	/// </summary>
	List<int> GetOthersInWheel(int id)
	{
		List<int> others = new List<int>();
		foreach (int wheelID in wheelIDs)
		{
			if (wheelID != id)
			{
				others.Add(wheelID);
			}
		}
		return others;
	}
	
	void ReassignRanks ()
	{
	}
	
	void ExitWheel(int id)
	{
		// Fills container 0 first, then 1; with both occupied the head stays on the wheel.
		if (containerIDs0.IsEmpty()) 
		{
			wheelIDs.SafeRemove(id);
			containerIDs0.SafeAdd(id);
			// A single exiting head always takes slot 0 of the container.
			Vector2 position = Singleton<ContainerManager>.Instance.GetPosition(0, 0);
			GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(position);
		}
		else if (containerIDs1.IsEmpty()) 
		{
			wheelIDs.SafeRemove(id);
			containerIDs1.SafeAdd(id);
			Vector2 position = Singleton<ContainerManager>.Instance.GetPosition(1, 0);
			GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(position);
		}
		else
		{
			Debug.LogError("This should not happen");
		}
	}
	
	/// <summary>
	/// Every ID goes to the first empty container, in slots 0, 1, 2 and so on; for IDs {2, 5} with
	/// container 0 empty, 2 goes to (0, 0) and 5 to (0, 1). When neither container is empty,
	/// nothing moves.
	/// </summary>
	void ExitWheelGroup (List<int> IDs)
	{
		int amountExits = 0;
		if (containerIDs0.IsEmpty()) 
		{
			foreach (int id in IDs)
			{
				// remove from wheelIDs
				wheelIDs.SafeRemove(id);
				containerIDs0.SafeAdd(id);
				Vector2 position = Singleton<ContainerManager>.Instance.GetPosition(0, amountExits);
				GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(position);
				amountExits++;
			}
		}
		else if (containerIDs1.IsEmpty()) 
		{
			foreach (int id in IDs)
			{
				// remove from wheelIDs
				wheelIDs.SafeRemove(id);
				containerIDs1.SafeAdd(id);
				Vector2 position = Singleton<ContainerManager>.Instance.GetPosition(1, amountExits);
				GetHeadWithID(id).GetComponent<IContainerUI>().AttachToContainer(position);
				amountExits++;
			}
		}
	}
	
	/// <summary>
	/// Swaps the wheel and a container: the container's heads attach to the wheel, and the former
	/// wheel heads fill the container in slots 0 to n-1 in their old wheel order.
	/// </summary>
	void SwitchMinions (ref List<int> container, int containerID)
	{
		isRearranging = true;
		// The copy is needed because wheelIDs is cleared before the container heads are added.
		List<int> currentIDs = new List<int>();
		
		// add all from wheel to temp
		foreach (int id in wheelIDs)
		{
			currentIDs.SafeAdd(id);
		}
		wheelIDs.Clear();
		
		// remove from container and add to wheel
		for (int i = 0; i < container.Count; i++)
		{
			GetHeadWithID(container[i]).GetComponent<IWheelUI>().AttachToWheel();
			wheelIDs.Add(container[i]);
		}
		container.Clear();
		
		// put wheel back to container
		for (int i = 0; i < currentIDs.Count; i++)
		{
			container.SafeAdd(currentIDs[i]);
			Vector2 position = Singleton<ContainerManager>.Instance.GetPosition(containerID, i);
			GetHeadWithID(currentIDs[i]).GetComponent<IContainerUI>().AttachToContainer(position);
		}
		
		// Final wheel order comes from each head's CurrentPosition, not from the order of the
		// container list.
		ReOrderWheel();
		isRearranging = false;
	}

	/// <summary>
	/// Moves every head of the container onto the wheel, keeping the heads already there; it
	/// neither reorders the wheel nor refreshes highlighting.
	/// </summary>
	void AttachMinions (ref List<int> container, int containerID)
	{
		// An empty container returns before isRearranging is touched.
		if (container.IsEmpty()) return;

		isRearranging = true;

		for (int i = 0; i < container.Count; i++)
		{
			wheelIDs.SafeAdd(container[i]);
			GetHeadWithID(container[i]).GetComponent<IWheelUI>().AttachToWheel();
		}
		container.Clear();
		Singleton<MinionManager>.Instance.AssignMinionControlState();
		isRearranging = false;
	}

	/// <summary>
	/// For each position i from 0 to count-1, appends the first head whose CurrentPosition is i;
	/// with tempIDS {4, 1, 7} at positions 2, 0 and 1, wheelIDs becomes {1, 7, 4}. A head whose
	/// position is outside that range, or that shares a position, is left out. isRearranging stays
	/// true, and every caller here sets it back to false afterwards.
	/// </summary>
	void ReOrderWheel ()
	{
		isRearranging = true;
		List<int> tempIDS = new List<int>(wheelIDs);
		
		wheelIDs.Clear();
		
		for (int i = 0; i < tempIDS.Count; i++)
		{
			foreach (int id in tempIDS)
			{
				if (GetHeadWithID(id).gameObject.GetComponent<IPositionableUI>().CurrentPosition == i)
				{
					wheelIDs.Add(id);
					break;
				}
			}	
		}

		AssignContainersDisplayOrder();
		AssignIlluminations();
		Singleton<MinionManager>.Instance.AssignMinionControlState();
	}
	
	/// <summary>
	/// GetHeadWithPosition(i) is used for every i below the wheel count, so positions 0 to count-1
	/// must each hold a wheel head.
	/// </summary>
	void AssignIlluminations () 
	{
		GameObject head;
		for (int i = 0; i < wheelIDs.Count; i++)
		{
			head = GetHeadWithPosition(i);
			int currentID = head.GetComponent<IIdentificableUI>().ID;
			// Only the head at position 0 is selected and has its background shown.
			if (i == 0)
			{
				head.GetComponent<ISelectable>().Select();
				Singleton<BackgroundManager>.Instance.Show(currentID);
			}
			else 
			{
				if (registeredIDs.Contains(currentID))
				{
					head.GetComponent<ISelectable>().Deselect();
				}
				else
				{
					head.GetComponent<IHideable>().Hide();
				}
				Singleton<BackgroundManager>.Instance.Hide(currentID);
			}
		}
		
		// Free IDs not on the wheel, that is heads in a container, are deselected and their
		// backgrounds hidden.
		foreach (int id in freeWheelIDs)
		{
			if (!wheelIDs.Contains(id))
			{
				head = GetHeadWithID(id);
				head.GetComponent<ISelectable>().Deselect();
				Singleton<BackgroundManager>.Instance.Hide(id);
			}
		}
	}

	/// <summary>
	/// SetAsLastSibling draws the first head of each occupied container above its siblings;
	/// container 1 runs second, so its head ends on top when both share a parent.
	/// </summary>
	void AssignContainersDisplayOrder ()
	{
		if (!containerIDs0.IsEmpty())
		{
			GetHeadWithID(containerIDs0[0]).transform.SetAsLastSibling();
		}
		
		if (!containerIDs1.IsEmpty())
		{
			GetHeadWithID(containerIDs1[0]).transform.SetAsLastSibling();
		}
	}
	
	/// <summary>
	/// Leaves only the double-clicked head on the wheel, provided a container is empty, and clears
	/// currentHead so IsDragging is false.
	/// </summary>
	void DoubleClick () 
	{
		StopCoroutine(allowDoubleClick);
		canDoubleClick = false;
		int headID = currentHead.GetComponent<IIdentificableUI>().ID;
		currentHead = null;
		ExitWheelGroup(GetOthersInWheel(headID));
		ReassignRanks();
		ReOrderWheel();
		isRearranging = false;
	}

	public void RegisterMinion (int id)
	{
		if (freeWheelIDs.Contains(id))
		{
			wheelIDs.Add(id);
			// The wheel stays sorted by ID until the next ReOrderWheel sorts it by position.
			wheelIDs.Sort();
			registeredIDs.Add(id);
			GetHeadWithID(id).GetComponent<IHideable>().Show();
			ReassignRanks();
		}
		else
		{
			Debug.LogError("Too many minions, wheel can not handle it");
		}
	}
	
	public void Register (GameObject dragableObject, int position, float angle) 
	{
		freeWheelIDs.Add(dragableObject.GetComponent<IIdentificableUI>().ID);
		freeWheelIDs.Sort();
		Singleton<AngleHandler>.Instance.Add(angle);
		allHeads.Add(dragableObject);
	}
	
	// ---------------------------------------------------------------------------------------------------------/
	// --- UI - Drag & Release ---
	// ---------------------------------------------------------------------------------------------------------/
	
	public void OnBeginDrag (PointerEventData eventData, int position)
	{
		// Ignores presses while a head is dragged, the wheel is rearranging, or the action button
		// is held.
		if (IsOperating) return;
		if (Singleton<InputEventManager>.Instance.isClickingActionButton) return;

		Debug.Log("OnBeginDrag");


		currentHead = GetHeadWithPosition(position);
		if (currentHead)
		{
			Singleton<UIAudioManager>.Instance.PlayHeadButton(currentHead.GetComponent<IIdentificableUI>().ID);
			// Action button stays blocked from here until disableActionButtonTime after the drag
			// ends, a release or a double-click.
			canActionButton = false;
			// A first press opens the double-click window and starts the drag; a second press
			// inside the window takes the double-click path instead.
			if (!canDoubleClick) 
			{
				allowDoubleClick = AllowDoubleClick();
				StartCoroutine(allowDoubleClick);
				currentHead.GetComponent<IDragableUI>().Initialize(eventData);
				currentHead.GetComponent<IDragableUI>().StartDrag();
			}
			else 
			{	// rearrange wheel flag
				// The re-enable timer starts before DoubleClick, and the method returns since
				// DoubleClick has already cleared currentHead.
				StartCoroutine(AllowActionButtonAfterSeconds());
				DoubleClick();
				return;
			}
		}
	}
	
	public void OnDrag (PointerEventData eventData, int position) 
	{
	}
	
	public void OnEndDrag (PointerEventData eventData, int position)
	{
		if (currentHead == null) return;
		Singleton<UIAudioManager>.Instance.PlayHeadButtonUp(0);
		
		// The action button timer starts on every drag end that has a head, before any position
		// test.
		StartCoroutine(AllowActionButtonAfterSeconds());

		IRotatableUI rotatable = (IRotatableUI) currentHead.GetComponent(typeof(IRotatableUI));
		IPositionableUI positionable = (IPositionableUI) currentHead.GetComponent(typeof(IPositionableUI));

		// A null eventData, as passed by Reset, skips AngleHandler and uses the given position as
		// the target.
		int newPosition = 0;
		if (eventData != null)
		{
			// AngleHandler chooses the target from the head's current angle, its old position and
			// the drag delta normalized by the first head's RectTransform.
			newPosition = Singleton<AngleHandler>.Instance.GetPosition
															(
																rotatable.CurrentAngle, 
																positionable.CurrentPosition, 
																eventData.delta.Normalize(allHeads[0].GetComponent<RectTransform>()) 
															);
		}
		else newPosition = position;

		// When the target differs but no wheel head sits there, the drag ends without reordering
		// and isRearranging is left as it was.
		if (newPosition != positionable.CurrentPosition)
		{
			GameObject switchHead = GetHeadWithPosition(newPosition);
			if (switchHead == null)
			{
				currentHead = null;
				return;
			}
		}
		ReOrderWheel();

		currentHead = null;
		isRearranging = false;
	}
	
	public void ReleaseCurrentFromWheel()
	{
		StartCoroutine(AllowActionButtonAfterSeconds());
		// The timer starts even when nothing is released; with one head left on the wheel it
		// stays, so the wheel is never emptied this way.
		if (currentHead == null || wheelIDs.Count == 1) return;
		Singleton<UIAudioManager>.Instance.PlayHeadButtonUp(0);

		ReleaseFromWheelWithID(currentHead.GetComponent<IIdentificableUI>().ID);
		currentHead = null;
	}

	public void ReleaseFromWheelWithID(int id)
	{
		if (wheelIDs.Count == 1) return;
		Singleton<UIAudioManager>.Instance.PlayHeadButtonUp(0);

		isRearranging = true;
		// The ID read back from the head equals id, so id must belong to a registered head.
		ExitWheel(GetHeadWithID(id).GetComponent<IIdentificableUI>().ID);
		ReassignRanks();
		ReOrderWheel();
		Singleton<MinionManager>.Instance.AssignMinionControlState();
		isRearranging = false;
	}
	
	public void ReleaseFromWheelWithPosition(int position)
	{
		Debug.LogError("Release from wheel with position not in use");
	}
	
	// ---------------------------------------------------------------------------------------------------------/
	// --- UI - Container button ---
	// ---------------------------------------------------------------------------------------------------------/

	public void UseContainer(int containerID)
	{
		// Only a drag blocks a container press; isRearranging alone does not.
		if (IsDragging) return;
		// containerID 0

		Singleton<UIAudioManager>.Instance.PlaySelectContainer();
		if (containerID == 0)
		{
			if (!containerIDs0.IsEmpty())
			{
				SwitchMinions(ref containerIDs0, 0);
			}
		}
		// containerID 1
		else if (containerID == 1)
		{
			if (!containerIDs1.IsEmpty())
			{
				SwitchMinions(ref containerIDs1, 1);
			}
		}
		// The flag is cleared even when the chosen container was empty or containerID was neither
		// 0 nor 1.
		isRearranging = false;
	}

	/// <summary>
	/// Asking for a head that sits in a container brings that whole container onto the wheel; an ID
	/// already on the wheel, or in neither container, changes nothing.
	/// </summary>
	public void JoinWheel(int requestID)
	{
		if (IsDragging) return;
		// if ninja is in wheel
		foreach (int wheelID in wheelIDs)
		{
			if (wheelID == requestID)
			{
				return;
			}
		}

		// if ninja is in container 0
		foreach (int containerID in containerIDs0)
		{
			if (containerID == requestID)
			{
				AttachMinions(ref containerIDs0, 0);
				// AttachMinions does not refresh highlighting, so it is done here.
				AssignIlluminations();
				return;
			}
		}

		// if ninja is in container 1
		foreach (int containerID in containerIDs1)
		{
			if (containerID == requestID)
			{
				AttachMinions(ref containerIDs1, 1);
				AssignIlluminations();
				return;
			}
		}
	}

	/// <summary>
	/// Empties both containers onto the wheel and reorders it, then runs OnEndDrag with null
	/// eventData for each free index i, which uses i as the target position and clears currentHead
	/// again.
	/// </summary>
	public void Reset()
	{
		AttachMinions(ref containerIDs0, 0);
		AttachMinions(ref containerIDs1, 1);
		ReOrderWheel();

		for (int i = 0; i < freeWheelIDs.Count; i++)
		{
			currentHead = GetHeadWithID(freeWheelIDs[i]);
			if (currentHead)
			{
				OnEndDrag(null, i);
			}
		}

		isRearranging = false;
	}
}
