using UnityEngine;

/// <summary>
/// An agent on the nav mesh; BaseAvoidancePriority is the priority it avoids others with while moving.
/// </summary>
public interface INavMeshAgent {
	int BaseAvoidancePriority { get; set; }
}
