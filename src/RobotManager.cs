/// <summary>
/// Closes EnemyManager over BaseRoute, WaypointRobot and itself, adding no members.
/// </summary>
public class RobotManager : EnemyManager<BaseRoute, WaypointRobot, RobotManager>
{
}
