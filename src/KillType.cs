public enum KillType
{
    /// <summary>
    /// Use when no type is assigned
    /// </summary>
    Unassigned = 0,
    /// <summary>
    /// Radar is 1 and the rest count up, so ManualRestart is 9.
    /// </summary>
    Radar,
    Guardbot,
    Droid,
    Fall,
    WeakBomb,
    StrongBomb,
    Toxic,
    Stomper,
    ManualRestart
}
