/*
 * Shows the vertex count, the triangle index count and the normal count of the MeshFilter's shared
 * mesh in Inspector fields, refreshed every Update, in edit mode as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MeshDebugger : MonoBehaviour {

	public int vertexCount;
	public int triangleCount;
	public int normalCount;

	void Update() {
		vertexCount = GetComponent<MeshFilter>().sharedMesh.vertexCount;
		// This is the index array length, three per triangle, so a cube of 12 triangles shows 36.
		triangleCount = GetComponent<MeshFilter>().sharedMesh.triangles.Length;
		normalCount = GetComponent<MeshFilter>().sharedMesh.normals.Length;
	}

}
