using UnityEngine;
/// <summary>
/// Placed marker for an enemy route: enemyID picks the route, waypointID its order, 0 being the
/// spawnpoint.
/// </summary>
public class WaypointEnemy : MonoBehaviour {

	public int waypointID;
	public int enemyID;
	public float waitForSeconds;
	public Vector3 pos;

}
