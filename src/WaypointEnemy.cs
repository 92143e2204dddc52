/*
 * Marks one patrol point: its route (enemyID), its order (waypointID) and its pause.
 */
using UnityEngine;
public class WaypointEnemy : MonoBehaviour {

	[Range(0f, 7f)]
	public int waypointID;
	public int enemyID;
	[Range(0f, 10f)]
	public float waitForSeconds;
	public Vector3 pos;

}
