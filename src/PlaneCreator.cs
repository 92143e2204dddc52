/*
 * Builds the vertex, UV and triangle data of a grid of uSegments by vSegments cells and lets
 * callers reshape it from four corners. Build has to run first, since it sizes every array from
 * the segment counts. Vertices live twice: in the flat array handed out for a mesh and in
 * orderedVertices as a [row, col] grid. OrderVertices and ApplyOrderedVertices copy between the
 * two, using the same traversal. SetCorners and VerticalInterpolation edit the grid and write it
 * back to the flat array. HideVertex and ShowVertex edit a working copy of the triangle list
 * against an untouched base list.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaneCreator {
	/// <summary>
	/// Flat vertex array. Its first uSegments + 1 entries belong to grid row vSegments, and the
	/// last ones to row 0.
	/// </summary>
	[SerializeField]
	private Vector3[] vertices;
	/// <summary>
	/// Grid view of the vertices, indexed [row, col]. Row 0 is the top edge and row vSegments is
	/// the bottom edge, as SetCorners uses them.
	/// </summary>
	private Vector3[,] orderedVertices;
	private Vector3[] normals;
	private Vector2[] uv;

	[SerializeField]
	private Vector2[] baseUV;
	[SerializeField]
	private Vector2[] flippedUV;

	/// <summary>
	/// Triangle list as Build generates it. It is kept so that hidden triangles can be restored.
	/// </summary>
	[SerializeField]
	private int[] baseTriangles;
	/// <summary>
	/// Working copy that HideVertex and ShowVertex modify. This is the list exposed through
	/// Triangles.
	/// </summary>
	[SerializeField]
	private int[] triangles;

	private int uSegments;
	private int vSegments;
	private int uCount;
	private int vCount;


	/// <summary>
	/// The constructor only allocates one-element placeholders; triangles, baseUV and flippedUV are
	/// left unassigned until Build.
	/// </summary>
	public PlaneCreator () {
		vertices = new Vector3[1];
		normals = new Vector3[1];

		uv = new Vector2[1];
		baseTriangles = new int[1];
		orderedVertices = new Vector3[1,1];
	}




	public Vector3[] Vertices {
		get { return vertices; }
	}

	public Vector3[] Normals {
		get { return normals; }
	}

	public Vector2[] UV {
		get { return uv; }
	}

	public int[] Triangles {
		get { return triangles; }
	}









	/// <summary>
	/// Copies the flat array into the grid, walking rows from vSegments down to 0. For example,
	/// with uSegments = 2 and vSegments = 1, vertices[0..2] fill row 1 and vertices[3..5] fill row
	/// 0.
	/// </summary>
	private void OrderVertices() {
		int count = 0;
		for (int row = vSegments; row >= 0; --row) {
			for (int col = 0; col <= uSegments; ++col) {
				orderedVertices[row, col] = vertices[count++];
			}
		}
	}

	/// <summary>
	/// Uses exactly the same traversal as OrderVertices, so running one after the other returns the
	/// data unchanged.
	/// </summary>
	private void ApplyOrderedVertices() {
		int count = 0;
		for (int row = vSegments; row >= 0; --row) {
			for (int col = 0; col <= uSegments; ++col) {
				vertices[count++] = orderedVertices[row, col];
			}
		}
	}

	/// <summary>
	/// Fills the non-corner edge points of the grid by lerping between corners. Top and bottom rows
	/// lerp across their two corners by col / uSegments. Left and right columns lerp between row 0
	/// and row vSegments. Corners are never written here, so the endpoints read stay fixed
	/// throughout the loop.
	/// </summary>
	void InterpolateOutline() {
		Vector3 left;
		Vector3 right;
		for (int row = 0; row <= vSegments; ++row) {
			for (int col = 0; col <= uSegments; ++col) {
				if (IsOutline(row, col)) {
					if (row == 0 || row == vSegments) {
						left = orderedVertices[row, 0];
						right = orderedVertices[row, uSegments];
						// Example: with uSegments = 4, col 1 lands a quarter of the way from the
						// left corner to the right corner.
						orderedVertices[row, col] = Vector3.Lerp(left, right, (float)col / (float)uSegments);
						// Debug lines appear only in the Scene view and last a single frame.
						Debug.DrawLine(left, right, Color.blue);
					}
					else if (col == 0 || col == uSegments) {
						left = orderedVertices[0, col];
						right = orderedVertices[vSegments, col];
						orderedVertices[row, col] = Vector3.Lerp(left, right, (float)row / (float)vSegments);
						Debug.DrawLine(left, right, Color.white);
					}
					else {
						continue;
					}
				}
			}
		}
	}

	bool IsCorner(int row, int col) {
		return ((row == 0 && col == 0)
			 || (row == 0 && col == uSegments)
			 || (row == vSegments && col == 0)
			 || (row == vSegments && col == uSegments));
	}

	bool IsOutline(int row, int col) {
		// A point that is neither a corner nor strictly inside the grid must lie on one of the
		// four edges.
		return !IsCorner(row, col) && !IsInside(row, col);
	}

	bool IsInside(int row, int col) {
		return (row > 0 && row < vSegments && col > 0 && col < uSegments);
	}

	/// <summary>
	/// Checks only the first index of each triangle. On no match it reports false and sets the
	/// index to 0.
	/// </summary>
	bool FindTriangleStartIndex(int vertexIndex, out int triangleIndex) {

		for (int i = 0; i < baseTriangles.Length; i += 3) {
			if (baseTriangles[i] == vertexIndex) {
				triangleIndex = i;
				return true;
			}
		}
		triangleIndex = 0;
		return false;
	}







	public void Build(int uSegments, int vSegments) {
		this.uSegments = uSegments;
		this.vSegments = vSegments;
		// Example: uSegments = 2 and vSegments = 1 give 3 * 2 = 6 vertices, and 2 * 1 * 6 = 12
		// triangle indices.
		int vertexCount = (uSegments + 1) * (vSegments + 1);
		vertices = new Vector3[vertexCount];
		orderedVertices = new Vector3[vSegments + 1, uSegments + 1];
		normals = new Vector3[vertexCount];
		uv = new Vector2[vertexCount];

		baseUV = new Vector2[vertexCount];
		flippedUV = new Vector2[vertexCount];

		baseTriangles = new int[uSegments * vSegments * 6];


		int uvID = 0;
		// Uses the same row order as OrderVertices, so uvID matches the flat vertex index.
		for (int row = vSegments; row >= 0; --row) {
			for (int col = 0; col <= uSegments; ++col) {
				// U comes from the row and V from the column. flippedUV is the complement of
				// baseUV; for the first vertex with vSegments = 1, baseUV is (0, 1) and flippedUV
				// is (1, 0). With zero segments these float divisions give NaN or infinity.
				baseUV[uvID].x = 1.0f - ((float)row / (float)vSegments);
				baseUV[uvID].y = 1.0f - ((float)col / (float)uSegments);
				flippedUV[uvID].x = (float)row / (float)vSegments;
				flippedUV[uvID].y = (float)col / (float)uSegments;	
				++uvID;
			}
		}

		int vertexID = 0;
		int triIndex = 0;
		for (int row = 0; row < vSegments; ++row) {
			for (int col = 0; col < uSegments; ++col) {
				// Each cell becomes two triangles: (v, v+u+1, v+1) and (v+1, v+u+1, v+u+2). With
				// uSegments = 2, cell 0 gives (0, 3, 1) and (1, 3, 4).
				baseTriangles[triIndex]		= vertexID;
				baseTriangles[triIndex + 1] = vertexID + uSegments + 1;
				baseTriangles[triIndex + 2] = vertexID + 1;
				baseTriangles[triIndex + 3] = vertexID + 1;
				baseTriangles[triIndex + 4] = vertexID + uSegments + 1;
				baseTriangles[triIndex + 5] = vertexID + uSegments + 2;
				triIndex += 6;
				++vertexID;
			}
			// Skips the last vertex of each row, because it starts no cell.
			++vertexID;
		}

		triangles = new int[baseTriangles.Length];
		baseTriangles.CopyTo(triangles, 0);

		// Assigns by reference, so uv and baseUV are the same array afterwards.
		uv = baseUV;
	}


	/// <summary>
	/// Lays the grid flat on the XZ plane, with row 0 at z = 0. The OrderVertices and
	/// ApplyOrderedVertices round trip leaves vertices as written and fills the grid, placing
	/// vertices[0] at grid row vSegments.
	/// </summary>
	public void MakeTestVertices(float xSize, float zSize) {
		int i = 0;
		float uSize = xSize / uSegments;
		float vSize = zSize / vSegments;
		for (int row = 0; row <= vSegments; ++row) {
			for (int col = 0; col <= uSegments; ++col) {
				vertices[i++] = new Vector3(col * uSize, 0f, row * vSize);
			}
		}

		OrderVertices();
		ApplyOrderedVertices();
	}


	/// <summary>
	/// Top corners go to grid row 0 and bottom corners to row vSegments.
	/// </summary>
	public void SetCorners(Vector3 bottomLeft, Vector3 bottomRight, Vector3 topLeft, Vector3 topRight) {
		orderedVertices[0, 0] = topLeft;
		orderedVertices[0, uSegments] = topRight;
		orderedVertices[vSegments, 0] = bottomLeft;
		orderedVertices[vSegments, uSegments] = bottomRight;
		VerticalInterpolation();
	}

	/// <summary>
	/// After InterpolateOutline has filled the top and bottom rows, every column is lerped between
	/// its row 0 and row vSegments points. This overwrites the side-edge values InterpolateOutline
	/// set. Rows 0 and vSegments come out unchanged, because the lerp parameter there is 0 and 1.
	/// </summary>
	public void VerticalInterpolation() {
		InterpolateOutline();
		Vector3 left;
		Vector3 right;
		Vector3 newVertex;
		for (int row = 0; row <= vSegments; ++row) {
			for (int col = 0; col <= uSegments; ++col) {
				left = orderedVertices[0, col];
				right = orderedVertices[vSegments, col];
				newVertex = Vector3.Lerp(left, right, (float)row / (float)vSegments);

				orderedVertices[row, col] = newVertex;
			}
		}
		ApplyOrderedVertices();
	}

	/// <summary>
	/// Writes only the flat array. The next ApplyOrderedVertices overwrites it from the grid.
	/// </summary>
	public void SetVertex(Vector3 vertex, int index) {
		vertices[index] = vertex;
	}

	/// <summary>
	/// triangleOffset tracks the start of the triangle holding index i; it moves on every three
	/// indices before that index is tested. Every triangle that contains vertexIndex has all three
	/// indices set to 0, which makes it degenerate.
	/// </summary>
	public void HideVertex(int vertexIndex) {
		int triangleCount = 0;
		int triangleOffset = 0;
		for (int i = 0; i < baseTriangles.Length; ++i) {
			if (triangleCount == 3) {
				triangleOffset += 3;
				triangleCount = 0;
			}
			if (baseTriangles[i] == vertexIndex) {
				for (int j = 0; j < 3; ++j) {
					triangles[triangleOffset + j] = 0;
				}
			}
			++triangleCount;
		}
	}

	/// <summary>
	/// Restores every triangle that contains vertexIndex from baseTriangles. This includes
	/// triangles that also contain another vertex hidden earlier.
	/// </summary>
	public void ShowVertex(int vertexIndex) {
		int triangleCount = 0;
		int triangleOffset = 0;
		for (int i = 0; i < baseTriangles.Length; ++i) {
			if (triangleCount == 3) {
				triangleOffset += 3;
				triangleCount = 0;
			}
			if (baseTriangles[i] == vertexIndex) {
				for (int j = 0; j < 3; ++j) {
					triangles[triangleOffset + j] = baseTriangles[triangleOffset + j];
				}
			}
			++triangleCount;
		}
	}

	/// <summary>
	/// Both UV setters only swap the reference held in uv; a mesh built from the old array is not
	/// changed.
	/// </summary>
	public void ApplyBaseUV() {
		uv = baseUV;
	}

	public void ApplyFlippedUV() {
		uv = flippedUV;
	}
}
