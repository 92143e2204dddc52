/*
 * Gathers the scene's doors (Door2 and Jeremy), door activators (Stepper and Lever), number
 * assigners, stepper triggers and push triggers once in Start. Each number assigner then hands its
 * ID to the nearest registered door or activator, and each registered object with an IOneColor
 * component gets ColorManager's color for that ID. After setup, other code drives everything by
 * ID. Open, Close and the indicator methods act on every match, while the Is... queries and
 * GetDoorActivator read only the first match in list order. Registration must finish before
 * AssignIDs and AssignColors, because both walk allObjs, which Register fills.
 */
using UnityEngine;
using System.Collections.Generic;


public class DoorManager : Singleton<DoorManager>, IDebugable
{
    #region Non-member fields

    /// <summary>
    /// Taken from this GameObject in Awake and called only when isDebugable is set.
    /// </summary>
    private IDebug iDebug;

    #endregion

    #region Inspector fields

    public bool isDebugable;

    /// <summary>
    /// Every Door2 and Jeremy found in Start; this is the list that all the ID-based door calls
    /// search.
    /// </summary>
    public List<ISmartDoor> iSmartDoors = new List<ISmartDoor>();

    /// <summary>
    /// GameObjects of the doors, filled by the door overload of Register alongside allObjs.
    /// </summary>
    public List<GameObject> doors = new List<GameObject>();

    /// <summary>
    /// Steppers come first, then levers, in the order FindDoorActivators adds them, so first-match
    /// lookups prefer a stepper when one shares the ID.
    /// </summary>
    public List<IDoorActivator> doorActivators = new List<IDoorActivator>();

    public List<NumberAssigner> numberAssigners = new List<NumberAssigner>();

    public List<StepperTrigger> stepperTriggers = new List<StepperTrigger>();

    public List<PushNinjaOnTrigger> pushTriggers = new List<PushNinjaOnTrigger>();

    /// <summary>
    /// Door and activator GameObjects that AssignIDToClosest and AssignColors search.
    /// </summary>
    public List<GameObject> allObjs = new List<GameObject>();

    #endregion


    #region IDebugable

    public bool IsDebugable
    {
        get { return isDebugable; }
    }

    public string Identifier { get { return "DOORS"; } }

    #endregion

    private void Awake()
    {
        iDebug = GetComponent<IDebug>();

        CacheSingleton(this);
    }

    private void Start()
    {
        if (isDebugable)
        {
            iDebug.Log(this, "Started handling doors");

        }

        // The Find calls must run first, because AssignIDs needs allObjs filled by Register and
        // AssignColors reads the IDs that AssignIDs has just set.
        FindNumberAssigners();
        FindPushTriggers();
        FindDoors();
        FindDoorActivators();
        AssignIDs();
        AssignColors();
        AssignPushTriggers();

        if (isDebugable)
        {
            iDebug.Log(this, "Finished handling doors");
        }

    }


    private void FindNumberAssigners()
    {
        numberAssigners.AddRange(FindObjectsOfType<NumberAssigner>());
    }

    private void FindPushTriggers()
    {
        pushTriggers.AddRange(FindObjectsOfType<PushNinjaOnTrigger>());
    }

    private void FindDoors()
    {
        iSmartDoors.AddRange(FindObjectsOfType<Door2>());
        iSmartDoors.AddRange(FindObjectsOfType<Jeremy>());
        for (int i = 0; i < iSmartDoors.Count; i++)
		{
            // Go supplies the GameObject that Register stores, which is how the door's position
            // and components are reached through allObjs later.
            Register(iSmartDoors[i], iSmartDoors[i].Go);
		}
    }

    private void FindDoorActivators()
    {
        stepperTriggers.AddRange(FindObjectsOfType<StepperTrigger>());
        doorActivators.AddRange(FindObjectsOfType<Stepper>());
        doorActivators.AddRange(FindObjectsOfType<Lever>());

        for (int i = 0; i < doorActivators.Count; i++)
        {
            Register(doorActivators[i], doorActivators[i].Go);
        }
    }

    /// <summary>
    /// Does a linear search over allObjs for the smallest SquareDistanceXZ to position. The strict
    /// less-than keeps the earlier object on a tie, so with two objects both at 4 the ID goes to
    /// the one registered first.
    /// </summary>
    private void AssignIDToClosest(int id, Vector3 position)
    {
        GameObject foundgameObj = null;
        float closestDistance = float.PositiveInfinity;

        for (int i = 0; i < allObjs.Count; i++)
        {
            float sqDist = allObjs[i].transform.position.SquareDistanceXZ(position);
            if (sqDist < closestDistance)
            {
                closestDistance = sqDist;
                foundgameObj = allObjs[i];
            }
        }
        foundgameObj.GetComponent<IIdentificable>().ID = id;
    }

    public void Register(ISmartDoor door, GameObject gameObject)
	{
        doors.Add(gameObject);

        allObjs.Add(gameObject);
	}

    /// <summary>
    /// Activators go only into allObjs, not into doors, and this overload uses SafeAdd where the
    /// door overload uses plain Add.
    /// </summary>
    public void Register(IDoorActivator doorActivator, GameObject gameObject)
    {
        allObjs.SafeAdd(gameObject);
    }

    /// <summary>
    /// Opens every door with this ID, since several doors may share one, and passes true where
    /// OpenAll passes false.
    /// </summary>
    public void Open(int id)
    {
        if (isDebugable)
        {
            iDebug.Log(this, "Opening Doors: " + id);
        }

        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            if (iSmartDoors[i].ID == id)
            {
                iSmartDoors[i].Open(true);
            }
        }
    }

    public void Close(int id)
    {
        if (isDebugable)
        {
            iDebug.Log(this, "Closing Doors: " + id);
        }

        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            if (iSmartDoors[i].ID == id)
            {
                iSmartDoors[i].Close();
            }
        }
    }

    public void OpenAll()
    {
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            iSmartDoors[i].Open(false);
        }
    }

    /// <summary>
    /// Disabling is done through each activator's Reset rather than by clearing Enabled, which
    /// EnableDoorActivators sets back to true.
    /// </summary>
    public void DisableDoorActivators()
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            doorActivators[i].Reset();
        }
    }

    public void EnableDoorActivators()
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            doorActivators[i].Enabled = true;
        }
    }

    public void ForceCloseAll()
    {
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            iSmartDoors[i].ForceClose();
        }
    }

    /// <summary>
    /// Each number assigner gives its own ID to the nearest registered object. If two assigners are
    /// nearest the same object, the later one in the list wins.
    /// </summary>
    public void AssignIDs()
    {
        for (int i = 0; i < numberAssigners.Count; i++)
        {
            AssignIDToClosest(numberAssigners[i].GetComponent<IIdentificable>().ID, numberAssigners[i].transform.position);
        }
    }

    public void AssignPushTriggers()
    {
        for (int i = 0; i < pushTriggers.Count; i++)
        {
            pushTriggers[i].AnalyzeForbiddenPushDirections();
        }
    }

    /// <summary>
    /// Objects without an IOneColor are skipped, and the color comes from ColorManager for the ID
    /// that AssignIDs set.
    /// </summary>
    public void AssignColors()
    {
        for (int i = 0; i < allObjs.Count; i++)
        {
            IOneColor iOneColor = allObjs[i].GetComponent<IOneColor>();
            if (iOneColor != null)
            {
                IIdentificable identificable = allObjs[i].GetComponent<IIdentificable>();
                iOneColor.SetColor(Singleton<ColorManager>.Instance.GetColor(identificable.ID));
            }
        }
    }

    /// <summary>
    /// Returns the first activator that matches both ID and type, or null when none does.
    /// </summary>
    public IDoorActivator GetDoorActivator(int id, DoorActivatorType type)
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            if (doorActivators[i].ID == id && doorActivators[i].ActivatorType == type)
            {
                return doorActivators[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Starts at true and ANDs in each door's closed state, so an empty list counts as all closed.
    /// For example, a closed door then an open one gives true, then false. Every door is read, with
    /// no early exit.
    /// </summary>
    public bool AreAllDoorsClosed()
    {
        bool allDoorsClosed = true;
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            allDoorsClosed &= !iSmartDoors[i].IsOpen;
        }
        return allDoorsClosed;
    }

    /// <summary>
    /// Builds a new list on each call, empty when nothing matches, and only spark doors contribute
    /// targets.
    /// </summary>
    public List<Target> GetSparkTargets(int id)
    {
        List<Target> targetList = new List<Target>();
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            if (iSmartDoors[i].ID == id && iSmartDoors[i].UseSpark)
            {
                targetList.Add(iSmartDoors[i].GetTarget());
            }
        }
        return targetList;
    }

    public List<ISmartDoor> GetSparkDoors(int id)
    {
        List<ISmartDoor> doors = new List<ISmartDoor>();
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            if (iSmartDoors[i].ID == id && iSmartDoors[i].UseSpark)
            {
                doors.Add(iSmartDoors[i]);
            }
        }
        return doors;
    }

    /// <summary>
    /// Picks the doors with this ID whose UseSpark is false, so together with GetSparkDoors each
    /// matching door lands in exactly one of the two lists.
    /// </summary>
    public List<ISmartDoor> GetJeremys(int id)
    {
        List<ISmartDoor> jeremys = new List<ISmartDoor>();
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            if (iSmartDoors[i].ID == id && !iSmartDoors[i].UseSpark)
            {
                jeremys.Add(iSmartDoors[i]);
            }
        }
        return jeremys;
    }

    /// <summary>
    /// Reads only the first match, and true needs Enabled set with no transition running. A missing
    /// ID logs an error and returns false, the same answer as a disabled activator.
    /// </summary>
    public bool IsDoorActivatorEnabled(int id, DoorActivatorType doorActivatorType)
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            if (doorActivators[i].ID == id && doorActivators[i].ActivatorType == doorActivatorType)
            {
                return doorActivators[i].Enabled && !doorActivators[i].IsTransitioning;
            }
        }
        Debug.LogError("No door with ID " + id + "found");
        return false;
    }

    public bool IsDoorActivatorEnabling(int id, DoorActivatorType doorActivatorType)
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            if (doorActivators[i].ID == id && doorActivators[i].ActivatorType == doorActivatorType)
            {
                return doorActivators[i].IsEnabling;
            }
        }
        Debug.LogError("No door with ID " + id + "found");
        return false;
    }

    /// <summary>
    /// Ignores the type, so it answers for the first activator with this ID, which is a stepper
    /// before a lever.
    /// </summary>
    public bool IsDoorActivatorEnabling(int id)
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            if (doorActivators[i].ID == id)
            {
                return doorActivators[i].IsEnabling;
            }
        }
        Debug.LogError("No door with ID " + id + "found");
        return false;
    }

    /// <summary>
    /// Reports only the first door with this ID, while Open and Close act on all of them.
    /// </summary>
    public bool IsDoorOpen(int id)
    {
        for (int i = 0; i < iSmartDoors.Count; i++)
        {
            if (iSmartDoors[i].ID == id)
            {
                return iSmartDoors[i].IsOpen;
            }
        }
        Debug.LogError("No door with ID " + id + "found");
        return false;
    }

    /// <summary>
    /// Acts on every activator that matches both ID and type, not only the first.
    /// </summary>
    public void ShowIndicator(int id, DoorActivatorType doorActivatorType)
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            if (doorActivators[i].ID == id && doorActivators[i].ActivatorType == doorActivatorType)
            {
                doorActivators[i].ShowIndicator();
            }
        }
    }

    public void HideIndicator(int id, DoorActivatorType doorActivatorType)
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            if (doorActivators[i].ID == id && doorActivators[i].ActivatorType == doorActivatorType)
            {
                doorActivators[i].HideIndicator();
            }
        }
    }

    public void PrewarmDoorActivators()
    {
        for (int i = 0; i < doorActivators.Count; i++)
        {
            doorActivators[i].Prewarm();
        }
    }

    /// <summary>
    /// Passes the collider to every stepper trigger, leaving each one to handle it through
    /// ExitTriggerExternal.
    /// </summary>
    public void ExitStepperTrigger(Collider other)
    {
        for (int i = 0; i < stepperTriggers.Count; i++)
        {
            stepperTriggers[i].ExitTriggerExternal(other);
        }
    }
}
