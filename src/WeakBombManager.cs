/// <summary>
/// Binds the generic enemy manager to the weak bombs' routes and waypoints.
/// </summary>
public class WeakBombManager : EnemyManager<BaseRoute, WaypointWeakBomb, WeakBombManager> { }
