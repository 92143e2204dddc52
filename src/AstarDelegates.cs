/// <summary>
/// Callback signatures that receive a graph node, a graph, a path, scan progress, an integer id or
/// the pathfinding script, plus one that takes no arguments.
/// </summary>
public delegate void NodeDelegate(Pathfinding.GraphNode node);
public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);
public delegate void OnPathDelegate(Pathfinding.Path p);
public delegate void OnReachedPositionDelegate();
public delegate void OnReleaseDelegate(int id);
public delegate void OnScanDelegate(AstarPath script);
public delegate void OnScanStatus(Pathfinding.Progress progress);
