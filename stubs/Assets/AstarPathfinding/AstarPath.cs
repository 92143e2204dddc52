// Replacement for the A* Pathfinding Project's AstarPath: the scene component that owns the graphs.
// There are no graphs to scan here; the game names it only as the parameter type of OnScanDelegate
// (src/AstarDelegates.cs).
using UnityEngine;

/// <summary>
/// The scene's pathfinding component, as handed to scan callbacks.
/// </summary>
public class AstarPath : MonoBehaviour {
}
