/// <summary>
/// Message kinds, where ExecuteTurnaround is zero, the default, and the rest count up from it.
/// </summary>
public enum Message
{
    ExecuteTurnaround = 0,
    TurnTargetingComplete,
    ReadyToFire,
    LineUpComplete
}
