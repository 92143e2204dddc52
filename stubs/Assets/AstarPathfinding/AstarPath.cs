// Replacement for the A* Pathfinding Project's AstarPath: the scene component that owns the graph. It
// holds one grid graph over the level's floor, its extent and cell size set on it in the scene,
// scanned at start: a cell is unwalkable where a solid (non-trigger) collider of the obstacle layers
// stands above the floor. UpdateGraphs scans again the cells an area covers. Seeker asks it for
// paths, found by A* on the grid and handed back as the path's corners.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

/// <summary>
/// The scene's pathfinding component, as handed to scan callbacks.
/// </summary>
public class AstarPath : MonoBehaviour {
	/// <summary>
	/// The scene's pathfinder, set as it wakes.
	/// </summary>
	public static AstarPath active;

	/// <summary>
	/// The middle of the grid, at the floor's height.
	/// </summary>
	public Vector3 center;

	/// <summary>
	/// Cells along x and along z.
	/// </summary>
	public int width = 60;
	public int depth = 80;

	/// <summary>
	/// The side of a cell, in world units.
	/// </summary>
	public float nodeSize = 0.5f;

	/// <summary>
	/// The layers whose solid colliders make a cell unwalkable.
	/// </summary>
	public LayerMask mask;

	/// <summary>
	/// How far from a cell's middle a collider still blocks it (the walker's radius).
	/// </summary>
	public float radius = 0.3f;

	/// <summary>
	/// Colliders below this height above the floor are stepped over, and those above height pass
	/// overhead.
	/// </summary>
	public float stepHeight = 0.3f;
	public float height = 2f;

	private bool[] walkable;

	private static readonly int[] stepX = { 1, -1, 0, 0, 1, 1, -1, -1 };
	private static readonly int[] stepZ = { 0, 0, 1, -1, 1, -1, 1, -1 };

	void Awake() {
		active = this;
	}

	void Start() {
		Scan();
	}

	/// <summary>
	/// Scans every cell of the grid.
	/// </summary>
	private void Scan() {
		walkable = new bool[width * depth];
		UpdateCells(0, 0, width - 1, depth - 1);
	}

	/// <summary>
	/// Scans again the cells within the bounds (on the ground plane).
	/// </summary>
	public void UpdateGraphs(Bounds bounds) {
		if (walkable == null) {
			Scan();
			return;
		}
		int x0, z0, x1, z1;
		Cell(bounds.min, out x0, out z0);
		Cell(bounds.max, out x1, out z1);
		UpdateCells(Mathf.Max(0, x0), Mathf.Max(0, z0), Mathf.Min(width - 1, x1), Mathf.Min(depth - 1, z1));
	}

	public void UpdateGraphs(GraphUpdateObject ob) {
		UpdateGraphs(ob.bounds);
	}

	private void UpdateCells(int x0, int z0, int x1, int z1) {
		var obstacles = new List<Collider>();
		foreach (Collider c in FindObjectsOfType<Collider>()) {
			if (c.enabled && !c.isTrigger && (mask & (1 << c.gameObject.layer)) != 0) obstacles.Add(c);
		}
		float low = center.y + stepHeight, high = center.y + height;
		for (int z = z0; z <= z1; z++) {
			for (int x = x0; x <= x1; x++) {
				Vector3 p = Position(x, z);
				bool free = true;
				for (int i = 0; i < obstacles.Count && free; i++) {
					// The point of the column nearest the collider's middle, and the collider's point
					// nearest that: it blocks when it stands within the column.
					p.y = Mathf.Clamp(obstacles[i].bounds.center.y, low + 0.01f, high - 0.01f);
					Vector3 q = obstacles[i].ClosestPoint(p);
					free = q.y <= low || q.y >= high || new Vector2(q.x - p.x, q.z - p.z).sqrMagnitude > radius * radius;
				}
				walkable[z * width + x] = free;
			}
		}
	}

	private Vector3 Position(int x, int z) {
		return new Vector3(center.x + (x + 0.5f - width * 0.5f) * nodeSize, center.y, center.z + (z + 0.5f - depth * 0.5f) * nodeSize);
	}

	private void Cell(Vector3 position, out int x, out int z) {
		x = Mathf.FloorToInt((position.x - center.x) / nodeSize + width * 0.5f);
		z = Mathf.FloorToInt((position.z - center.z) / nodeSize + depth * 0.5f);
	}

	private bool IsWalkable(int x, int z) {
		return x >= 0 && z >= 0 && x < width && z < depth && walkable[z * width + x];
	}

	private bool IsWalkable(Vector3 position) {
		int x, z;
		Cell(position, out x, out z);
		return IsWalkable(x, z);
	}

	/// <summary>
	/// Whether the straight line between two points crosses only walkable cells.
	/// </summary>
	private bool IsClear(Vector3 from, Vector3 to) {
		float length = new Vector2(to.x - from.x, to.z - from.z).magnitude;
		int steps = Mathf.CeilToInt(length / (nodeSize * 0.25f));
		for (int i = 0; i <= steps; i++) {
			if (!IsWalkable(Vector3.Lerp(from, to, steps == 0 ? 0f : (float)i / steps))) return false;
		}
		return true;
	}

	/// <summary>
	/// The walkable cell whose middle lies nearest a point: rings of cells are searched outward until
	/// one holds a walkable cell, and the next ring too, whose cells may lie nearer. False when the
	/// grid has none.
	/// </summary>
	private bool NearestWalkable(Vector3 position, out int cx, out int cz) {
		Cell(position, out cx, out cz);
		int x0 = cx, z0 = cz;
		float nearest = float.MaxValue;
		for (int ring = 0, last = Mathf.Max(width, depth); ring <= last; ring++) {
			for (int z = z0 - ring; z <= z0 + ring; z++) {
				for (int x = x0 - ring; x <= x0 + ring; x++) {
					if (Mathf.Max(Mathf.Abs(x - x0), Mathf.Abs(z - z0)) != ring || !IsWalkable(x, z)) continue;
					Vector3 p = Position(x, z);
					float distance = new Vector2(p.x - position.x, p.z - position.z).sqrMagnitude;
					if (distance < nearest) {
						nearest = distance;
						cx = x;
						cz = z;
						last = Mathf.Min(last, ring + 1);
					}
				}
			}
		}
		return nearest < float.MaxValue;
	}

	/// <summary>
	/// The corners of a path from start to end, at the start's height: the straight line when
	/// nothing is in the way, else A* over the cells (no corner cut past a blocked cell), its turns
	/// kept where the line between them would cross a blocked cell. When the end cannot be reached
	/// the path ends at the reachable cell nearest it. Null when the grid has no walkable cell.
	/// </summary>
	internal List<Vector3> FindPath(Vector3 start, Vector3 end) {
		if (walkable == null) Scan();
		end.y = start.y;
		if (IsClear(start, end)) return new List<Vector3> { start, end };

		int sx, sz, ex, ez;
		if (!NearestWalkable(start, out sx, out sz) || !NearestWalkable(end, out ex, out ez)) return null;
		bool endWalkable = IsWalkable(end);

		int count = width * depth, goal = ez * width + ex, from = sz * width + sx;
		var cost = new float[count];
		var parent = new int[count];
		var closed = new bool[count];
		for (int i = 0; i < count; i++) cost[i] = float.MaxValue;
		cost[from] = 0f;
		parent[from] = -1;
		var open = new SortedSet<(float, int)> { (Distance(sx, sz, ex, ez), from) };
		int nearest = from;
		float nearestDistance = float.MaxValue;
		while (open.Count > 0) {
			var first = open.Min;
			open.Remove(first);
			int node = first.Item2;
			if (closed[node]) continue;
			closed[node] = true;
			int x = node % width, z = node / width;
			float left = Distance(x, z, ex, ez);
			if (left < nearestDistance) {
				nearestDistance = left;
				nearest = node;
			}
			if (node == goal) break;
			for (int d = 0; d < 8; d++) {
				int nx = x + stepX[d], nz = z + stepZ[d];
				if (!IsWalkable(nx, nz)) continue;
				if (d >= 4 && (!IsWalkable(nx, z) || !IsWalkable(x, nz))) continue;
				int next = nz * width + nx;
				float c = cost[node] + (d >= 4 ? 1.4142135f : 1f);
				if (closed[next] || c >= cost[next]) continue;
				cost[next] = c;
				parent[next] = node;
				open.Add((c + Distance(nx, nz, ex, ez), next));
			}
		}

		var cells = new List<Vector3>();
		for (int node = nearest; node != -1; node = parent[node]) {
			Vector3 p = Position(node % width, node / width);
			p.y = start.y;
			cells.Add(p);
		}
		cells.Reverse();
		cells[0] = start;
		if (nearest == goal && endWalkable) cells[cells.Count - 1] = end;

		var corners = new List<Vector3> { cells[0] };
		for (int i = 1; i < cells.Count - 1; i++) {
			if (!IsClear(corners[corners.Count - 1], cells[i + 1])) corners.Add(cells[i]);
		}
		if (cells.Count > 1) corners.Add(cells[cells.Count - 1]);
		return corners;
	}

	private static float Distance(int x0, int z0, int x1, int z1) {
		int dx = System.Math.Abs(x1 - x0), dz = System.Math.Abs(z1 - z0);
		return Mathf.Max(dx, dz) + 0.4142135f * Mathf.Min(dx, dz);
	}
}
