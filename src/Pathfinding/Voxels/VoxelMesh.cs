namespace Pathfinding.Voxels
{
    /** Holds a polygon mesh */
	public struct VoxelMesh {
		/// <summary>
		/// A default VoxelMesh leaves both arrays null; check them before indexing.
		/// </summary>
		public Int3[] verts;
		public int[] tris;
	}
}
