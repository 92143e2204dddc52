using UnityEngine;

/// <summary>
/// An enemy that can be switched on and off; switching off may take a few frames.
/// </summary>
public interface IActivatable {
	bool Enabled { get; set; }
	bool IsDisabling { get; }
}
