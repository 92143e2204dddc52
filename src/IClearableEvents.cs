using UnityEngine;

/// <summary>
/// Drops every handler subscribed to the implementer's events.
/// </summary>
public interface IClearableEvents {
	void ClearEvents();
}
