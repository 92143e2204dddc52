/*
 * Prefixes log messages with the time since the level loaded, the minion's ID and rank, and the
 * caller's Identifier, then passes them to Unity's Debug.Log, LogWarning or LogError. Every method
 * returns silently unless this component is enabled and the caller's IsDebugable is true, so both
 * switches are needed for any output.
 */
using UnityEngine;

public class DebugMinion : MonoBehaviour, IDebug
{
    private IRankable iRankable;
    private IIdentificable iIdentificable;

    private void Awake()
    {
        // Resolved once in Awake; every log line reads ID and Rank from these, so both components
        // must sit on the same object.
        iRankable = (IRankable)GetComponent(typeof(IRankable));
        iIdentificable = (IIdentificable)GetComponent(typeof(IIdentificable));
    }

    private void Start()
    {
    }

    public void LogEnable(IDebugable iDebugable)
    {
        if (!enabled || !iDebugable.IsDebugable)
            return;

        // Produces text such as "12.5 [M ID=3 RANK=<rank> DeathMinion ENABLED", with the time
        // first and the state word last.
        Debug.Log(Time.timeSinceLevelLoad + " [M ID=" + iIdentificable.ID + " RANK=" + iRankable.Rank + " " + iDebugable.Identifier + " ENABLED");
    }

    public void LogDisable(IDebugable iDebugable)
    {
        if (!enabled || !iDebugable.IsDebugable)
            return;

        Debug.Log(Time.timeSinceLevelLoad + " [M ID=" + iIdentificable.ID + " RANK=" + iRankable.Rank + " " + iDebugable.Identifier + " DISABLE");
    }

    public void Log(IDebugable iDebugable, string text)
    {
        if (!enabled || !iDebugable.IsDebugable)
            return;

        Debug.Log(Time.timeSinceLevelLoad + " [M ID=" + iIdentificable.ID + " RANK=" + iRankable.Rank + " " + iDebugable.Identifier + " " + text);
    }

    public void LogWarning(IDebugable iDebugable, string text)
    {
        if (!enabled || !iDebugable.IsDebugable)
            return;

        Debug.LogWarning(Time.timeSinceLevelLoad + " [M ID=" + iIdentificable.ID + " RANK=" + iRankable.Rank + " " + iDebugable.Identifier + " " + text);
    }

    public void LogError(IDebugable iDebugable, string text)
    {
        if (!enabled || !iDebugable.IsDebugable)
            return;

        Debug.LogError(Time.timeSinceLevelLoad + " [M ID=" + iIdentificable.ID + " RANK=" + iRankable.Rank + " " + iDebugable.Identifier + " " + text);
    }
}
