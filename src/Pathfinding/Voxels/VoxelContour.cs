namespace Pathfinding.Voxels
{
	/** A voxel contour consisting of multiple points */
	public struct VoxelContour {
		/** Number of points in the contour */
		public int nverts;

		/** Contour points. */
		public int[] verts;

		/// <summary>
		/// A default VoxelContour leaves verts and rverts null and nverts at zero.
		/// </summary>
		public int[] rverts;

		public int reg;

		public int area;
	}
}
