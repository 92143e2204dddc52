// Replacement for the A* Pathfinding Project's Int3: a point in integer coordinates. The game names it
// only as the vertex type of VoxelMesh (src/Pathfinding/Voxels/VoxelMesh.cs).
namespace Pathfinding {
	/// <summary>
	/// A point with integer x, y and z.
	/// </summary>
	public struct Int3 {
	}
}
