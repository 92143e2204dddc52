/*
 * On Start, adds a fixed 2 by 2 square around the origin to the first RVOSimulator found, ignoring
 * this object's position.
 */
using UnityEngine;
using Pathfinding.RVO;

public class SimpleRVOObstacle : MonoBehaviour {
	public SimpleRVOObstacle ()
	{
	}

	private void Start () {
		Simulator sim = ((RVOSimulator)FindObjectOfType(typeof(RVOSimulator))).GetSimulator();

		Vector3[] vs = new [] { new Vector3(1, 0, -1), new Vector3(1, 0, 1), new Vector3(-1, 0, 1), new Vector3(-1, 0, -1) };

		sim.AddObstacle(vs, 2.0f);
	}

}
