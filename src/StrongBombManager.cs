/// <summary>
/// Binds the generic enemy manager to the strong bombs' routes and waypoints.
/// </summary>
public class StrongBombManager : EnemyManager<BaseRoute, WaypointStrongBomb, StrongBombManager> { }
