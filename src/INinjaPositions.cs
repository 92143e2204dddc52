using UnityEngine;

/// <summary>
/// A place with a position for each ninja, looked up by the ninja's id.
/// </summary>
public interface INinjaPositions {
	Transform GetNinjaPosition(int id);
}
