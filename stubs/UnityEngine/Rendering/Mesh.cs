// Stand-in for Unity's UnityEngine.Mesh and UnityEngine.MeshFilter: vertex data kept as arrays.
namespace UnityEngine {
    public sealed class Mesh : Object {
        Vector3[] verticesValue = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        public Color[] colors = new Color[0];
        public Bounds bounds;

        public Vector3[] vertices {
            get { return (Vector3[])verticesValue.Clone(); }
            set { verticesValue = (Vector3[])value.Clone(); RecalculateBounds(); }
        }

        public int vertexCount {
            get { return verticesValue.Length; }
        }

        public void Clear() {
            verticesValue = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            colors = new Color[0];
        }

        public void RecalculateBounds() {
            if (verticesValue.Length == 0) { bounds = new Bounds(); return; }
            var b = new Bounds(verticesValue[0], Vector3.zero);
            foreach (Vector3 v in verticesValue) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals() {
            var n = new Vector3[verticesValue.Length];
            for (int i = 0; i + 2 < triangles.Length; i += 3) {
                Vector3 a = verticesValue[triangles[i]], b = verticesValue[triangles[i + 1]], c = verticesValue[triangles[i + 2]];
                Vector3 face = Vector3.Cross(b - a, c - a);
                n[triangles[i]] += face; n[triangles[i + 1]] += face; n[triangles[i + 2]] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            normals = n;
        }

        public void MarkDynamic() {
        }
    }

    public sealed class MeshFilter : Component {
        public Mesh sharedMesh;

        public Mesh mesh {
            get {
                if (sharedMesh == null) sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }
}
