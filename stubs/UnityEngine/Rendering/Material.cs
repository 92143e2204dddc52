// Stand-in for Unity's Material, Shader and Sprite: named values kept as data.
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Empty in this stub, while Unity's Shader has members such as Shader.Find; here it only marks
    /// a material's shader.
    /// </summary>
    public class Shader : Object {
    }

    /// <summary>
    /// Empty in this stub, while Unity's Sprite carries a texture, rect and bounds.
    /// </summary>
    public sealed class Sprite : Object {
    }

    public class Material : Object {
        [SerializeField] Dictionary<string, Color> colors = new Dictionary<string, Color>();
        [SerializeField] Dictionary<string, float> floats = new Dictionary<string, float>();
        [SerializeField] Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        [SerializeField] Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader) {
            this.shader = shader;
        }

        public Material(Material source) {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public Color color {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Vector2 mainTextureOffset {
            get { return GetTextureOffset("_MainTex"); }
            set { SetTextureOffset("_MainTex", value); }
        }

        public Vector2 mainTextureScale {
            get { return GetTextureScale("_MainTex"); }
            set { SetTextureScale("_MainTex", value); }
        }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.white; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float f) ? f : 0f; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public Vector2 GetTextureOffset(string name) { return offsets.TryGetValue(name, out Vector2 v) ? v : Vector2.zero; }
        public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }
        public Vector2 GetTextureScale(string name) { return scales.TryGetValue(name, out Vector2 v) ? v : Vector2.one; }
        public void SetTextureScale(string name, Vector2 value) { scales[name] = value; }
    }
}
