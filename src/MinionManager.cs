using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the ninjas of the level and who leads them. Each ninja's InfoMinion registers it on
/// waking; at Start the manager puts them in NinjaCache and on the wheel, in ID order. The wheel's
/// first ninja is the current one, steered by the joystick; the others on the wheel follow in a
/// line, each the one before it; ninjas left in a container stand where they are.
/// </summary>
public class MinionManager : Singleton<MinionManager>
{
	#region Public fields

	public List<GameObject> minionsAll = new List<GameObject>(3);
	public GameObject currentMinion;
	public Transform currentMinionTransform;

	#endregion

	#region Private fields

	private List<int> thisLevelNinjas = new List<int>(3);
	private List<int> followerIDs = new List<int>(2);
	private List<int> groupIDs = new List<int>(3);
	private LogicMinion currentLogic;
	private Vector3 murderedMinionPosition;

	#endregion

	#region Properties

	public List<int> ThisLevelNinjas { get { return thisLevelNinjas; } }
	public Transform CurrentMinionTransform { get { return currentMinionTransform; } }
	public Vector3 MurderedMinionPosition { get { return murderedMinionPosition; } set { murderedMinionPosition = value; } }

	#endregion

	#region Main methods

	void Awake()
	{
		CacheSingleton(this);
	}

	/// <summary>
	/// Every InfoMinion has registered by now, since they register when they wake.
	/// </summary>
	void Start()
	{
		minionsAll.Sort((a, b) => a.GetComponent<InfoMinion>().id.CompareTo(b.GetComponent<InfoMinion>().id));
		thisLevelNinjas.Sort();
		for (int i = 0; i < minionsAll.Count; i++)
		{
			Singleton<NinjaCache>.Instance.Register(minionsAll[i]);
			Singleton<DragManager>.Instance.RegisterMinion(thisLevelNinjas[i]);
		}
		AssignMinionControlState();
	}

	#endregion

	#region Registration

	public void RegisterInfoMinion(InfoMinion infoMinion)
	{
		minionsAll.SafeAdd(infoMinion.gameObject);
		thisLevelNinjas.SafeAdd(infoMinion.id);
	}

	public int GetMinionCount()
	{
		return minionsAll.Count;
	}

	public bool MinionExistInLevel(int id)
	{
		return thisLevelNinjas.Contains(id);
	}

	#endregion

	#region Control

	/// <summary>
	/// Reads the group from the wheel: its first ninja becomes current and the rest follow it in
	/// wheel order. The wheel calls this whenever its order changes.
	/// </summary>
	public void AssignMinionControlState()
	{
		groupIDs.Clear();
		groupIDs.AddRange(Singleton<DragManager>.Instance.ActiveNinjas);

		followerIDs.Clear();
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			int id = thisLevelNinjas[i];
			int index = groupIDs.IndexOf(id);
			LogicMinion logicMinion = Singleton<NinjaCache>.Instance.GetObject(id).GetComponent<LogicMinion>();
			IFollower iFollower = Singleton<NinjaCache>.Instance.GetFollower(id);
			MarkerNinja markerNinja = Singleton<NinjaCache>.Instance.GetMarkerNinja(id);
			Singleton<NinjaCache>.Instance.GetObject(id).GetComponent<VisualMinion>().Select(index == 0);

			if (index == 0)
			{
				iFollower.Disable();
				logicMinion.Activate();
				markerNinja.ShowFirst();
				currentLogic = logicMinion;
				currentMinion = Singleton<NinjaCache>.Instance.GetObject(id);
				currentMinionTransform = Singleton<NinjaCache>.Instance.GetTransform(id);
			}
			else if (index > 0)
			{
				logicMinion.Deactivate();
				markerNinja.HideFirst();
				iFollower.SetTarget(Singleton<NinjaCache>.Instance.GetTransform(groupIDs[index - 1]), iFollower.DraggleDistance);
				iFollower.Enable();
				followerIDs.Add(id);
			}
			else
			{
				logicMinion.Deactivate();
				markerNinja.HideFirst();
				iFollower.Disable();
			}
		}
	}

	public bool AmICurrent(int id)
	{
		return groupIDs.Count > 0 && groupIDs[0] == id;
	}

	/// <summary>
	/// A copy, so a regroup afterwards does not change what the caller holds.
	/// </summary>
	public List<int> GetFollowerIDs()
	{
		return new List<int>(followerIDs);
	}

	/// <summary>
	/// From the joystick: direction on the ground, scale 0 to 1 of the current ninja's speed.
	/// The player steers only while the level plays.
	/// </summary>
	public void InitiateMovement(Vector3 direction, float scale)
	{
		if (currentLogic != null && Singleton<GameplayManager>.Instance.IsPlaying)
			currentLogic.Move(direction, scale);
	}

	public void StopCurrent()
	{
		if (currentLogic != null)
			currentLogic.Stop();
	}

	/// <summary>
	/// Nobody leads or follows any more and the joystick steers nobody; each ninja stands on its
	/// own until something walks it.
	/// </summary>
	public void MakeAllNinjaIndependent()
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			int id = thisLevelNinjas[i];
			Singleton<NinjaCache>.Instance.GetFollower(id).Disable();
			Singleton<NinjaCache>.Instance.GetControllable(id).Deactivate();
		}
		followerIDs.Clear();
	}

	#endregion

	#region Spawn

	/// <summary>
	/// While the spawn animation plays each ninja sits on its handle of the spawn object, frozen
	/// in place: the start tube at the level's start, otherwise the checkpoint it respawns at.
	/// </summary>
	public void FollowSpawnObject()
	{
		INinjaPositions spawnPositions = GetSpawnPositions();
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			int id = thisLevelNinjas[i];
			Singleton<NinjaCache>.Instance.GetMover(id).Frozen = true;
			Singleton<NinjaCache>.Instance.GetSpawnNinja(id).SharpFollow(spawnPositions.GetNinjaPosition(id));
		}
	}

	public void StopFollowSpawnObject()
	{
		// The cache may be gone first while the scene is torn down.
		if (!Singleton<NinjaCache>.ExistsNoSearch)
			return;
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			int id = thisLevelNinjas[i];
			Singleton<NinjaCache>.Instance.GetSpawnNinja(id).enabled = false;
			Singleton<NinjaCache>.Instance.GetMover(id).Frozen = false;
		}
	}

	private INinjaPositions GetSpawnPositions()
	{
		if (Singleton<StartLevel>.Exists && Singleton<StartLevel>.Instance.enabled)
			return Singleton<StartLevel>.Instance;
		return Singleton<CheckpointManager>.Instance;
	}

	#endregion

	#region Visuals

	/// <summary>
	/// A ninja shown takes on its living look.
	/// </summary>
	public void ShowNinja(int id)
	{
		Singleton<NinjaCache>.Instance.GetHideable(id).Show();
		Singleton<NinjaCache>.Instance.GetVisual(id).Initialize();
	}

	public void HideNinja(int id)
	{
		Singleton<NinjaCache>.Instance.GetHideable(id).Hide();
	}

	public void SetJumpAnimation(int id, bool isJumping)
	{
		Singleton<NinjaCache>.Instance.GetAnimatorReference(id).AnimatorRef.SetBool(AnimatorHash.Jump, isJumping);
	}

	public void HideDialogue(int id)
	{
		Singleton<NinjaCache>.Instance.GetDialogueNinja(id).HideDialogue();
	}

	public void HidePickupMarkers()
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			Singleton<NinjaCache>.Instance.GetMarkerNinja(thisLevelNinjas[i]).ForceHideAll();
		}
	}

	#endregion

	#region Death and states

	public void SetImmortal(bool isImmortal)
	{
		for (int i = 0; i < minionsAll.Count; i++)
		{
			minionsAll[i].GetComponent<DeathMinion>().SetImmortal(isImmortal);
		}
	}

	public void SetDetectable(bool isDetectable)
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			Singleton<NinjaCache>.Instance.GetDetectableReference(thisLevelNinjas[i]).IDetectableRef.IsDetectable = isDetectable;
		}
	}

	/// <summary>
	/// The other ninjas drop where they stand.
	/// </summary>
	public void KillOthersHardFall(int id)
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			if (thisLevelNinjas[i] != id)
				Singleton<NinjaCache>.Instance.GetKillable(thisLevelNinjas[i]).KillWithFall(null);
		}
	}

	/// <summary>
	/// The other ninjas stop and show their death after delay seconds.
	/// </summary>
	public void KillOthersSoft(int id, float delay)
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			if (thisLevelNinjas[i] != id)
				Singleton<NinjaCache>.Instance.GetObject(thisLevelNinjas[i]).GetComponent<DeathMinion>().DelayedKill(delay);
		}
	}

	public void StopAllStickingToObject()
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			Singleton<NinjaCache>.Instance.GetStickNinja(thisLevelNinjas[i]).StopSticking();
		}
	}

	/// <summary>
	/// True sends every ninja to its spot in the goal tube, out of the player's hands; false lets
	/// them go once the tube has taken them.
	/// </summary>
	public void EndLevelNinjas(bool isEnding)
	{
		for (int i = 0; i < thisLevelNinjas.Count; i++)
		{
			int id = thisLevelNinjas[i];
			if (isEnding)
				Singleton<NinjaCache>.Instance.GetControllable(id).Deactivate();
			Singleton<NinjaCache>.Instance.GetEndLevelNinja(id).enabled = isEnding;
		}
	}

	#endregion
}
