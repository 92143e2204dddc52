using UnityEngine;

/// <summary>
/// A dash that is charged first and performed on Activate, ending at GetDashPosition.
/// </summary>
public interface IDash {
	void Charge();
	void Activate();

	Vector3 GetDashPosition();
}
