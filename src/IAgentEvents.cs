using UnityEngine;

/// <summary>
/// Movement events of an agent; OnReachedDestination is raised when it arrives where it was sent.
/// </summary>
public interface IAgentEvents {
	event AgentAction OnReachedDestination;
}
