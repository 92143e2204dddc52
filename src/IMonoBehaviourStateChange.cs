using UnityEngine;

/// <summary>
/// Reports a component that is still on its way to being enabled or disabled.
/// </summary>
public interface IMonoBehaviourStateChange {
	bool IsEnabling { get; }
	bool IsDisabling { get; }
	bool IsTransitioning { get; }
}
