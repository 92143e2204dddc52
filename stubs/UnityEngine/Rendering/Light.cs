// Stand-in for Unity's UnityEngine.Light and UnityEngine.RenderSettings: lighting values kept as data.
namespace UnityEngine.Rendering {
    public enum AmbientMode { Skybox = 0, Trilight = 1 }
}

namespace UnityEngine {
    /// <summary>
    /// Only Directional and Point are defined here, whereas Unity's LightType also has Spot (0).
    /// </summary>
    public enum LightType { Directional = 1, Point = 2 }

    public sealed class Light : Behaviour {
        public LightType type = LightType.Point;
        public Color color = Color.white;
        public float range = 10f;
    }

    public static class RenderSettings {
        public static Rendering.AmbientMode ambientMode { get; set; } = Rendering.AmbientMode.Skybox;
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Color ambientEquatorColor { get; set; } = new Color(0.114f, 0.125f, 0.133f, 1f);
        public static Color ambientGroundColor { get; set; } = new Color(0.047f, 0.043f, 0.035f, 1f);
        public static float ambientIntensity { get; set; } = 1f;
    }
}
