using UnityEngine;

/// <summary>
/// A guard's route; moveHeadDuringStationary comes from the guard's first waypoint found and says
/// whether the head keeps moving while the guard waits at a waypoint.
/// </summary>
[System.Serializable]
public class GuardRoute : BaseRoute {
	public bool moveHeadDuringStationary;
}
