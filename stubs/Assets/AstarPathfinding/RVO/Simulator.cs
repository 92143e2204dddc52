// Replacement for the A* Pathfinding Project's RVO Simulator: local avoidance. No agents are steered
// here; the simulator keeps the obstacles it is given, and GetObstacles reads them back.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding.RVO {
	/// <summary>
	/// Holds the obstacles that agents would steer around.
	/// </summary>
	public class Simulator {
		/// <summary>
		/// One obstacle: its outline in world space and its height.
		/// </summary>
		public class Obstacle {
			public readonly Vector3[] vertices;
			public readonly float height;

			public Obstacle (Vector3[] vertices, float height) {
				this.vertices = vertices;
				this.height = height;
			}
		}

		private readonly List<Obstacle> obstacles = new List<Obstacle>();

		/// <summary>
		/// Adds an obstacle with the outline vertices (a closed loop, world space) and the height.
		/// The vertices are copied, so later changes to the array do not move the obstacle.
		/// </summary>
		public Obstacle AddObstacle (Vector3[] vertices, float height) {
			Obstacle obstacle = new Obstacle((Vector3[])vertices.Clone(), height);
			obstacles.Add(obstacle);
			return obstacle;
		}

		/// <summary>
		/// The obstacles added so far, in the order they were added.
		/// </summary>
		public IReadOnlyList<Obstacle> GetObstacles () {
			return obstacles.AsReadOnly();
		}
	}
}
