/*
 * Two empty WaypointEnemy subtypes, each marked as the selection base in the editor.
 */
using UnityEngine;

[SelectionBase]
public class WaypointBigRobot : WaypointEnemy {
}

[SelectionBase]
public class WaypointRobot : WaypointEnemy {
}
