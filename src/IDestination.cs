using UnityEngine;

/// <summary>
/// Walks an object to a destination transform.
/// </summary>
public interface IDestination {
	void SetDestination(Transform destination);
}
