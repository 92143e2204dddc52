/*
 * WaypointEnemy subclass with no members, whose type selects weakBombAvoidance in
 * LevelSettings.GetAvoidanceType.
 */
using UnityEngine;

public class WaypointWeakBomb : WaypointEnemy {
}
