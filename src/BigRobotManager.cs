/*
 * Enemy manager for big robots, built on base routes and big-robot waypoints.
 */
using UnityEngine;

public class BigRobotManager : EnemyManager<BaseRoute, WaypointBigRobot, BigRobotManager>
{

}
