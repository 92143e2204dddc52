/// <summary>
/// Four parameterless void callback signatures for destination reached, timer completion and
/// general actions.
/// </summary>
public delegate void OnReachedDestination();
public delegate void OnTimerComplete();
public delegate void MonoAction();
public delegate void MinionAction();
