using UnityEngine;

/// <summary>
/// Moves a ninja; Frozen holds it still while it sticks to an object.
/// </summary>
public interface IMover {
	bool Frozen { set; }

	void Disable();
}
