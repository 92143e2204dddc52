using UnityEngine;

/// <summary>
/// Something that notices a noise without being told where it came from.
/// </summary>
public interface ISimpleNotice {
	void Enable();
}
