/*
 * Adds nothing to WaypointEnemy; it only gives a separate waypoint type.
 */
using UnityEngine;

public class TestWaypoint : WaypointEnemy {
}
