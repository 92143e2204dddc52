using UnityEngine;

/// <summary>
/// Can be pushed along a direction with the given push settings.
/// </summary>
public interface IPushable {
	void Push(Vector3 direction, PushSettings pushSettings);
}
