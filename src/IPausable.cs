using UnityEngine;

/// <summary>
/// Pauses and resumes a component without disabling it.
/// </summary>
public interface IPausable {
	void Pause();
	void UnPause();
}
