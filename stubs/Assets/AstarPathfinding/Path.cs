// Replacement for the A* Pathfinding Project's Path: the result of a path request, its points and its
// error state.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding {
	/// <summary>
	/// A computed path. vectorPath holds its points in world space, from start to end.
	/// </summary>
	public class Path {
		/// <summary>
		/// The points of the path in world space, the start first.
		/// </summary>
		public List<Vector3> vectorPath = new List<Vector3>();

		/// <summary>
		/// True when no path could be found; errorLog then says why.
		/// </summary>
		public bool error;

		public string errorLog = "";
	}
}
