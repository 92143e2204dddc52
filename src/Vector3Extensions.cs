using UnityEngine;

public static class Vector3Extensions {

	/// <summary>
	/// Distances on the ground plane: the height difference is ignored.
	/// </summary>
	public static float SquareDistanceXZ(this Vector3 a, Vector3 b) {
		float x = a.x - b.x;
		float z = a.z - b.z;
		return x * x + z * z;
	}

	public static float DistanceXZ(this Vector3 a, Vector3 b) {
		return Mathf.Sqrt(a.SquareDistanceXZ(b));
	}
}
