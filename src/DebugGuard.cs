/*
 * Writes Unity log lines for one guard. Each line starts with the seconds since the level loaded
 * and the ID of an IIdentificable on the same object. Every method returns silently when this
 * component is disabled or the caller's IsDebugable is false. The public flags are shown in the
 * inspector, and nothing in this class reads or writes them.
 */
using UnityEngine;

public class DebugGuard : MonoBehaviour, IDebug
{
    [ShowOnly] public bool isNinjaVisible;
    [ShowOnly] public bool isNinjaInFrontOfMe;
    [ShowOnly] public bool amICloseEnoughToFire;
    [ShowOnly] public bool amIDoingAnyMovement;
    [ShowOnly] public bool amIOnlyBraking;
    [ShowOnly] public bool amICloseEnoughToStop;
    [ShowOnly] public bool isTargetOutsideShootingRange;
    [ShowOnly] public bool amIWalkingOrTurningAround;
    [ShowOnly] public bool isTargetLost;

    IIdentificable iIdentificable;

    void Awake()
    {
        // Logging reads iIdentificable.ID, so a call that comes before Awake, or on an object
        // without an IIdentificable, throws a NullReferenceException.
        iIdentificable = GetComponent<IIdentificable>();
    }

    void Start()
    {
    }

    public void LogEnable(IDebugable iDebugable)
    {
        if(!enabled || !iDebugable.IsDebugable)
            return;
        // For example, a caller whose Identifier is "Patrol" at 12.5 seconds into the level on
        // guard 3 gives "12.5 [G ID=3] Patrol ENABLED".
        Debug.Log(Time.timeSinceLevelLoad + " [G ID=" + iIdentificable.ID + "] " + iDebugable.Identifier + " ENABLED");
    }

    public void LogDisable(IDebugable iDebugable)
    {
        if(!enabled || !iDebugable.IsDebugable)
            return;
        Debug.Log(Time.timeSinceLevelLoad + " [G ID=" + iIdentificable.ID + "] " + iDebugable.Identifier + " DISABLED");
    }

    public void Log(IDebugable iDebugable, string text)
    {
        if(!enabled || !iDebugable.IsDebugable)
            return;
        Debug.Log(Time.timeSinceLevelLoad + " [G ID=" + iIdentificable.ID + "] " + iDebugable.Identifier + " " + text);
    }

    public void LogWarning(IDebugable iDebugable, string text)
    {
        if(!enabled || !iDebugable.IsDebugable)
            return;
        Debug.LogWarning(Time.timeSinceLevelLoad + " [G ID=" + iIdentificable.ID + "] " + iDebugable.Identifier + " " + text);
    }

    public void LogError(IDebugable iDebugable, string text)
    {
        if(!enabled || !iDebugable.IsDebugable)
            return;
        Debug.LogError(Time.timeSinceLevelLoad + " [G ID=" + iIdentificable.ID + "] " + iDebugable.Identifier + " " + text);
    }
}
