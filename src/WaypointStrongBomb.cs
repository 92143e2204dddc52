/*
 * WaypointEnemy subclass with no members, whose type selects strongBombAvoidance in
 * LevelSettings.GetAvoidanceType.
 */
using UnityEngine;

public class WaypointStrongBomb : WaypointEnemy {
	
}
