using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// Base of the lever and the stepper. Switched on, it opens the doors of its ID that take no spark
/// at once, and claims a spark from the effects pool that runs along a path to the first door that
/// takes one; the spark opens the doors of the ID when it arrives and stays lit while the activator
/// is on. Switched off, it puts the spark back and closes the doors.
/// </summary>
public abstract class DoorActivator : BaseBehaviour, IDoorActivator, IDebugable
{
	#region Non-member fields

	protected IDebug iDebug;

	private Seeker seeker;
	private SparkEffectLEGACY spark;
	private Indicator indicator;

	/// <summary>
	/// Filled from DoorManager on first use, since DoorManager assigns the IDs in its Start.
	/// </summary>
	private List<ISmartDoor> sparkDoors;
	private List<ISmartDoor> jeremys;

	private Path sparkPath;
	private float sparkPathLength;

	#endregion

	#region Inspector fields

	[SerializeField][ShowOnly]
	private int id;

	public bool isDebugable;

	/// <summary>
	/// The on state, set through Enabled.
	/// </summary>
	[ShowOnly]
	public bool isEnabled;

	/// <summary>
	/// Where the spark starts.
	/// </summary>
	public Transform sparkOrigin;

	public AudioSource enableSound;
	public AudioSource disableSound;

	#endregion

	#region Properties

	public int ID { get { return id; } set { id = value; } }
	public GameObject Go { get { return gameObject; } }

	public abstract DoorActivatorType ActivatorType { get; }

	public abstract string Identifier { get; }
	public bool IsDebugable { get { return isDebugable; } }

	/// <summary>
	/// Switching on and off goes through here, so a stepper trigger, a missile hit and a ninja all
	/// act alike; setting the state it already has does nothing.
	/// </summary>
	public bool Enabled
	{
		get { return isEnabled; }
		set
		{
			if (isEnabled == value)
			{
				return;
			}

			isEnabled = value;

			if (isDebugable)
			{
				iDebug.Log(this, value ? "Switched on" : "Switched off");
			}

			if (value)
			{
				SwitchOn();
			}
			else
			{
				SwitchOff();
			}
		}
	}

	/// <summary>
	/// Its doors have not caught up with its state yet: the spark is on its way, or a door is still
	/// opening or closing.
	/// </summary>
	public bool IsTransitioning
	{
		get
		{
			FindDoors();
			return !AllDoorsAre(isEnabled, sparkDoors) || !AllDoorsAre(isEnabled, jeremys);
		}
	}

	public bool IsEnabling
	{
		get { return isEnabled && IsTransitioning; }
	}

	#endregion

	protected virtual void Awake()
	{
		iDebug = GetComponent<IDebug>();
		seeker = GetComponent<Seeker>();
	}

	#region Switching

	protected virtual void SwitchOn()
	{
		FindDoors();

		enableSound.Play();

		for (int i = 0; i < jeremys.Count; i++)
		{
			jeremys[i].Open(true);
		}

		if (sparkDoors.Count == 0)
		{
			return;
		}

		if (sparkPath == null)
		{
			RequestSparkPath();
		}
		else
		{
			SendSpark();
		}
	}

	protected virtual void SwitchOff()
	{
		disableSound.Play();

		ReleaseSpark();

		Singleton<DoorManager>.Instance.Close(ID);
	}

	#endregion

	#region Spark

	private void FindDoors()
	{
		if (sparkDoors != null)
		{
			return;
		}

		sparkDoors = Singleton<DoorManager>.Instance.GetSparkDoors(ID);
		jeremys = Singleton<DoorManager>.Instance.GetJeremys(ID);
	}

	/// <summary>
	/// The spark runs to the first spark door's target, or to the door itself when it has none.
	/// </summary>
	private void RequestSparkPath()
	{
		Target target = sparkDoors[0].GetTarget();
		Vector3 destination = target ? target.position : sparkDoors[0].Go.transform.position;

		seeker.StartPath(sparkOrigin.position, destination, OnSparkPathComplete);
	}

	private void OnSparkPathComplete(Path path)
	{
		if (path.error)
		{
			Debug.LogWarning("No spark path for door activator " + ID + ": " + path.errorLog);
			return;
		}

		sparkPath = path;
		sparkPathLength = 0f;
		for (int i = 1; i < path.vectorPath.Count; i++)
		{
			sparkPathLength += Vector3.Distance(path.vectorPath[i - 1], path.vectorPath[i]);
		}

		// A path asked for ahead by Prewarm waits until the activator is switched on.
		if (isEnabled)
		{
			SendSpark();
		}
	}

	/// <summary>
	/// The spark carries the activator's ID, which its agent opens when it reaches the path's end.
	/// </summary>
	private void SendSpark()
	{
		if (spark == null)
		{
			spark = Singleton<EffectsPool>.Instance.Claim<SparkEffectLEGACY>();
		}

		spark.ID = ID;
		spark.Initialize(sparkPath.vectorPath[0], sparkPath.vectorPath[sparkPath.vectorPath.Count - 1]);
		spark.GetComponent<SparkAgent>().SetPath(sparkPath, sparkPathLength);
		spark.Enable();
	}

	private void ReleaseSpark()
	{
		if (spark == null)
		{
			return;
		}

		spark.Disable();
		Singleton<EffectsPool>.Instance.Release(spark);
		spark = null;
	}

	private static bool AllDoorsAre(bool open, List<ISmartDoor> doors)
	{
		for (int i = 0; i < doors.Count; i++)
		{
			if (doors[i].IsOpen != open)
			{
				return false;
			}
		}
		return true;
	}

	#endregion

	#region IDoorActivator

	public void Toggle()
	{
		Enabled = !Enabled;
	}

	public void ShowIndicator()
	{
		if (indicator != null)
		{
			return;
		}

		indicator = Singleton<EffectsPool>.Instance.Claim<Indicator>();
		indicator.SetPosition(transform.position);
		indicator.enabled = true;
	}

	public void HideIndicator()
	{
		if (indicator == null)
		{
			return;
		}

		// Disabling plays the indicator's hide clips; the pool may hand it out again afterwards.
		indicator.enabled = false;
		Singleton<EffectsPool>.Instance.Release(indicator);
		indicator = null;
	}

	/// <summary>
	/// Looks up the doors and asks for the spark's path ahead, so switching on sends the spark at
	/// once.
	/// </summary>
	public void Prewarm()
	{
		FindDoors();

		if (sparkPath == null && sparkDoors.Count > 0)
		{
			RequestSparkPath();
		}
	}

	/// <summary>
	/// Back to the level's start: off, without a spark or an indicator. The doors reset themselves.
	/// </summary>
	public virtual void Reset()
	{
		isEnabled = false;
		ReleaseSpark();
		HideIndicator();
	}

	#endregion
}
