using UnityEngine;

/// <summary>
/// A robot's nav mesh agent, so the enemy managers can set its avoidance priority.
/// </summary>
public interface INavMeshAgentRobot : INavMeshAgent {
}
