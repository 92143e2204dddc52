// Stand-in for Unity's renderers (Renderer, MeshRenderer, SkinnedMeshRenderer, SpriteRenderer,
// LineRenderer, TrailRenderer): nothing is drawn; what is set on them is kept and returned.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class Renderer : Component {
        [SerializeField] bool enabledValue = true;
        [SerializeField] Material sharedMaterialValue;
        [NonSerialized] Material instanceMaterial;

        public bool enabled {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        /// The renderer's own copy of its material, made on first use as Unity does.
        public Material material {
            get {
                if (instanceMaterial == null) {
                    instanceMaterial = sharedMaterialValue != null ? new Material(sharedMaterialValue) : new Material((Shader)null);
                    sharedMaterialValue = instanceMaterial;
                }
                return instanceMaterial;
            }
            set { instanceMaterial = value; sharedMaterialValue = value; }
        }

        public Material sharedMaterial {
            get { return sharedMaterialValue; }
            set { sharedMaterialValue = value; instanceMaterial = null; }
        }

        /// World bounds: the mesh's bounds moved by the transform, or a unit box at the object.
        public Bounds bounds {
            get {
                MeshFilter filter = GetComponent<MeshFilter>();
                Mesh mesh = filter != null ? filter.sharedMesh : null;
                if (mesh == null || mesh.vertexCount == 0) return new Bounds(transform.position, Vector3.Scale(Vector3.one, AbsScale));
                var b = new Bounds(transform.TransformPoint(mesh.vertices[0]), Vector3.zero);
                foreach (Vector3 v in mesh.vertices) b.Encapsulate(transform.TransformPoint(v));
                return b;
            }
        }

        Vector3 AbsScale {
            get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); }
        }
    }

    public class MeshRenderer : Renderer {
    }

    public class SkinnedMeshRenderer : Renderer {
    }

    public sealed class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public sealed class LineRenderer : Renderer {
        /// A new line has two points, as Unity's does: the origin and one unit forward.
        [SerializeField] List<Vector3> positions = new List<Vector3> { Vector3.zero, Vector3.forward };
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float startWidth = 1f;
        public float endWidth = 1f;
        public bool useWorldSpace = true;

        public int positionCount {
            get { return positions.Count; }
            set {
                while (positions.Count < value) positions.Add(Vector3.zero);
                if (positions.Count > value) positions.RemoveRange(value, positions.Count - value);
            }
        }

        [Obsolete("Use positionCount instead")]
        public int numPositions {
            get { return positionCount; }
            set { positionCount = value; }
        }

        [Obsolete("Use positionCount instead")]
        public void SetVertexCount(int count) {
            positionCount = count;
        }

        public void SetPosition(int index, Vector3 position) {
            positions[index] = position;
        }
    }

    public sealed class TrailRenderer : Renderer {
        public float time = 5f;
    }
}
