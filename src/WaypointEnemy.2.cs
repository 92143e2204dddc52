using UnityEngine;


/// <summary>
/// Tags an enemy with the waypoint to walk to and how long to wait there.
/// </summary>
public class WaypointEnemy : MonoBehaviour
{
    public int enemyID;

	/// <summary>
	/// The range limits inspector input to waypoints 0 through 7.
	/// </summary>
	[Range(0f, 7f)]
    public int waypointID;

    [Range(0f, 10f)]
    public float waitForSeconds;
}
