/*
 * Finds targets, checks whether it can see them and whether they are in range, and reports each
 * valid one to the sibling SpotRobot. Other code registers targets through Detect or
 * DetectOverride, removes them through UnDetect and drops them all through Reset. Every frame,
 * Update checks each registered target that is detectable, and moving too if detectMovementOnly is
 * set. A target is reported if nothing on obstacleMask blocks the line to it and it lies within
 * the sibling LaserWeaponRobot's range. Enabling and disabling this component also switches the
 * child TriggerLaserRobot components on and off.
 */
using UnityEngine;
using System.Collections.Generic;

public class DetectionRobot : MonoBehaviour, IDetectingTransform, IDetectionTransformOverride, IUnDetectingTransform, IResetable
{
	private SpotRobot spotRobot;
	private TriggerLaserRobot[] triggerLaserRobot;
	private LaserWeaponRobot laserWeaponRobot;
	
	public bool detectMovementOnly;
	public LayerMask obstacleMask;
	public Transform rayCastStart;
	/// <summary>
	/// These four lists run in parallel, so index i in each refers to the same registered
	/// transform. Detect, DetectOverride, UnDetect and Reset change all four together to keep the
	/// indices lined up.
	/// </summary>
	private List<IDetectable> ninjaDetectables = new List<IDetectable>(3);
	private List<ITargetable> ninjaTargetables = new List<ITargetable>(3);
	private List<IMoveAgent> ninjaAgents = new List<IMoveAgent>(3);
	private List<Transform> ninjaTransforms = new List<Transform>(3);
	
	void Awake ()
	{
		triggerLaserRobot = GetComponentsInChildren<TriggerLaserRobot>();
		spotRobot = GetComponent<SpotRobot>();
		laserWeaponRobot = GetComponent<LaserWeaponRobot>();
	}
	
	void OnEnable ()
	{
		EnableTriggers();
	}
	
	void Update ()
	{
		for (int i = 0; i < ninjaTransforms.Count; i++)
		{
			if (ninjaDetectables[i].IsDetectable)
			{
				if (detectMovementOnly)
				{
					// In movement-only mode a target that is standing still is skipped, even when
					// it is fully visible.
					if (ninjaAgents[i].IsMoving())
					{
						if (IsVisible(ninjaTargetables[i].GetTarget().transform))
						{
							if (IsInRange(ninjaTargetables[i].GetTarget().transform))
							{
								spotRobot.Detect(ninjaTargetables[i].GetTarget().transform, ninjaAgents[i]);
							}
						}
					}
				}
				else
				{
					if (IsVisible(ninjaTargetables[i].GetTarget().transform))
					{
						if (IsInRange(ninjaTargetables[i].GetTarget().transform))
						{
							spotRobot.Detect(ninjaTargetables[i].GetTarget().transform, ninjaAgents[i]);
						}
					}
				}
			}
		}
	}
	
	void OnDisable ()
	{
		DisableTriggers();
	}
	
	private bool IsVisible (Transform ninja)
	{
		// Visible means the linecast from rayCastStart to the target hits nothing on obstacleMask.
		return !Physics.Linecast(rayCastStart.position, ninja.position, obstacleMask);
	}
	
	private bool IsInRange (Transform ninja)
	{
		// Compares the squared distance with range squared, so no square root is needed. A range
		// of 10 gives a limit of 100, and a squared distance of exactly 100 still counts as in
		// range.
		return rayCastStart.position.SquareDistanceXZ(ninja.position) <= laserWeaponRobot.range * laserWeaponRobot.range;
	}
	
	private void EnableTriggers ()
	{
		for (int i = 0; i < triggerLaserRobot.Length; i++)
		{
			triggerLaserRobot[i].enabled = true;
		}
	}
	
	private void DisableTriggers ()
	{
		for (int i = 0; i < triggerLaserRobot.Length; i++)
		{
			triggerLaserRobot[i].SafeDisable();
		}
	}
	
	public void DetectOverride (Transform transform)
	{
		// Nothing happens while the component is disabled.
		if (enabled)
		{
			if (!ninjaTransforms.Contains(transform))
			{
				ninjaTransforms.Add(transform);
				ninjaDetectables.Add(transform.GetComponent<IDetectable>());
				ninjaTargetables.Add(transform.GetComponent<ITargetable>());
				// The move agent is read from the parent of the registered transform, not from the
				// transform itself.
				ninjaAgents.Add(transform.parent.GetComponent<IMoveAgent>());
			}
			
			// IndexOf finds the entry whether it was just added or already present. The target is
			// reported at once with no visibility, range or movement check, using the Detect
			// overload that takes no agent.
			spotRobot.Detect(ninjaTargetables[ninjaTransforms.IndexOf(transform)].GetTarget().transform);
		}
	}
	
	public void Detect (Transform transform)
	{
		if (!enabled)
		{
			return;
		}
		
		// A duplicate transform is ignored. This only registers the target; the actual detection
		// happens in Update.
		if (!ninjaTransforms.Contains(transform))
		{
			ninjaTransforms.Add(transform);
			ninjaDetectables.Add(transform.GetComponent<IDetectable>());
			ninjaTargetables.Add(transform.GetComponent<ITargetable>());
			ninjaAgents.Add(transform.parent.GetComponent<IMoveAgent>());
		}
	}
	
	public void UnDetect (Transform transform)
	{
		// Removes the first match from all four lists at the same index. A transform that is not
		// registered changes nothing.
		for (int i = 0; i < ninjaTransforms.Count; i++)
		{
			if (ninjaTransforms[i] == transform)
			{
				ninjaTransforms.RemoveAt(i);
				ninjaDetectables.RemoveAt(i);
				ninjaTargetables.RemoveAt(i);
				ninjaAgents.RemoveAt(i);
				break;
			}
		}
	}
	
	public void Reset ()
	{
		ninjaDetectables.Clear();
		ninjaTargetables.Clear();
		ninjaAgents.Clear();
		ninjaTransforms.Clear();
	}
}
