/// <summary>
/// Guard-specific enemy manager that closes the generic EnemyManager over GuardRoute and
/// WaypointGuard.
/// </summary>
public class GuardManager : EnemyManager<GuardRoute, WaypointGuard, GuardManager> { }
