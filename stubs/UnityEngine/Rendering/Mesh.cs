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
    }

    public sealed class MeshFilter : Component {
        public Mesh sharedMesh;

        /// <summary>
        /// Returns the shared mesh itself, making one if there is none, unlike Unity, whose getter
        /// gives this filter its own copy of a shared mesh.
        /// </summary>
        public Mesh mesh {
            get {
                if (sharedMesh == null) sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }
}
