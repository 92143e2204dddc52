using UnityEngine;

/// <summary>
/// The GameObject behind an interface reference, for registering it with managers.
/// </summary>
public interface IGameobject {
	GameObject Go { get; }
}
