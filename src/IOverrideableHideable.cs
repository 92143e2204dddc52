using UnityEngine;

/// <summary>
/// Forces a visibility over Show and Hide until the override is disabled.
/// </summary>
public interface IOverrideableHideable {
	void OverrideVisibility(bool visible);
	void DisableOverride();
}
