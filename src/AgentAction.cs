/// <summary>
/// Parameterless, so handlers of an agent's movement events are not told which agent raised them.
/// </summary>
public delegate void AgentAction();
