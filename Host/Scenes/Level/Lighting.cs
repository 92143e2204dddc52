// The level's light and its moving props: the lighting preset (LightingSettings, whose "Apply
// Lighting Settings" the scene file keeps in the scene's render settings), the sun and two lamps
// (LightingManager), the grayscale look a scripted moment turns on (GrayscaleManager with its
// GrayscaleLights and GrayscaleAmbientLight, off until then), the ninjas' colours (ColorManager), a
// projected lamp (MeshProjector spawning its MeshLight), the snow, and the STATIC and DYNAMIC roots
// whose animators AnimatorManager pauses and resumes together (a windmill and a lantern under STATIC,
// a flag starting at a random moment and a banner playing its legacy clip under DYNAMIC; its context
// menu's items, which no game script calls, pause and resume them). The ninjas' own visuals come from
// AddNinjaVisuals.
using UnityEngine;
using UnityEngine.Rendering;

namespace Host {
    public static class Lighting {
        public static readonly Color SkyColor = new Color(0.55f, 0.42f, 0.3f, 1f);
        public static readonly Color EquatorColor = new Color(0.3f, 0.25f, 0.2f, 1f);
        public static readonly Color GroundColor = new Color(0.1f, 0.08f, 0.06f, 1f);

        /// The ninjas' colours by id: pink, turquoise, yellow.
        public static readonly Color[] NinjaColors = {
            new Color(1f, 0.41f, 0.71f, 1f), new Color(0.25f, 0.88f, 0.82f, 1f), new Color(1f, 0.84f, 0f, 1f)
        };

        public static void Build(Level level) {
            if (level.hud == null) level.hud = Make.Canvas("HUD");
            Preset();
            Lights(level);
            Make.Object("Colors", null, Vector3.zero).AddComponent<ColorManager>().colors = NinjaColors;
            Projector(level);
            Snow(level);
            World(level);
        }

        #region Light
        /// The preset: a warm trilight ambient. Its context menu applied it in the editor, so the
        /// scene opens with these render settings.
        static void Preset() {
            var settings = Make.Add<LightingSettings>("LightingSettings");
            settings.ambientMode = AmbientMode.Trilight;
            settings.skyColor = SkyColor;
            settings.equatorColor = EquatorColor;
            settings.groundColor = GroundColor;
            settings.ambientIntensity = 0.9f;
            settings.Apply();
            Make.Object("AmbientLight", null, Vector3.zero, typeof(AmbientView));
        }

        /// The sun, and two lamps under the grayscale root so that it grays them with the ambient.
        static void Lights(Level level) {
            var sun = Make.Add<Light>("Sun", null, new Vector3(0f, 20f, 0f));
            sun.type = LightType.Directional;
            sun.color = new Color(1f, 0.9f, 0.75f, 1f);
            sun.transform.eulerAngles = new Vector3(50f, -30f, 0f);

            GameObject grayscale = Make.Object("Grayscale");
            grayscale.AddComponent<GrayscaleAmbientLight>().enabled = false;
            Light lamp0 = Lamp("Lamp0", grayscale.transform, new Vector3(-4f, 3f, -2f), new Color(1f, 0.6f, 0.2f, 1f));
            Light lamp1 = Lamp("Lamp1", grayscale.transform, new Vector3(4f, 3f, 6f), new Color(0.3f, 0.5f, 1f, 1f));
            var manager = grayscale.AddComponent<GrayscaleManager>();
            manager.grayscalePointLights = true;
            manager.grayscaleAmbientLights = true;
            manager.enabled = false;

            Make.Add<LightingManager>("LightingManager").lights = new[] { sun, lamp0, lamp1 };
        }

        static Light Lamp(string name, Transform parent, Vector3 position, Color color) {
            var light = Make.Add<Light>(name, parent, position);
            light.color = color;
            light.range = 8f;
            light.gameObject.AddComponent<GrayscaleLight>().enabled = false;
            return light;
        }

        /// A lamp east of the spawn projecting its light on the ground: a 3 by 3 grid of rays (the start
        /// points its context menu made in the editor) looking down, and the MeshLight it spawns from
        /// a template kept off in the scene, as a prefab would be.
        static void Projector(Level level) {
            GameObject prefabs = Make.Object("Prefabs");
            prefabs.SetActive(false);
            GameObject template = Make.Object("MeshLight", prefabs.transform);
            var animator = template.AddComponent<Animator>();
            animator.DefineState("Off", 1f, true);
            animator.DefineState("On", 1f, true);
            animator.DefineEntry("Off");
            animator.DefineTransition(null, "Enabled", true, "On");
            animator.DefineTransition(null, "Enabled", false, "Off");
            template.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("ProjectedLight");
            template.AddComponent<MeshLight>();

            GameObject go = Make.Object("Projector", level.root, new Vector3(8f, 6f, -4f));
            go.transform.eulerAngles = new Vector3(90f, 0f, 0f);
            var projector = go.AddComponent<MeshProjector>();
            projector.meshLightPrefab = template;
            projector.uSegments = 2;
            projector.vSegments = 2;
            projector.uAngle = 40f;
            projector.vAngle = 40f;
            projector.startWidth = 0.5f;
            projector.startHeight = 0.5f;
            projector.maxRayLength = 20f;
            projector.normalOffset = 0.05f;
            projector.layerMask = ~0;
            // The floor is flat, so the lamp projects on the ground plane without casting its rays
            // against the level's colliders.
            projector.ignoreInfra = true;
            Make.Invoke(projector, "CalculateStartPoints");
        }

        /// The snow over the level, shown until a scripted moment fades it.
        static void Snow(Level level) {
            GameObject go = Make.Object("Snow", level.root, new Vector3(0f, 8f, 2f));
            go.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("Snow");
            go.AddComponent<Snow>().fadeTime = 2f;
        }
        #endregion

        #region Animated world
        /// The two roots AnimatorManager collects from, each prop's animator looping its state.
        static void World(Level level) {
            Transform still = Make.Object("STATIC").transform;
            Looping("Windmill", still, new Vector3(-10f, 0f, 10f), "Spin", 4f);
            Looping("Lantern", still, new Vector3(6f, 0f, -2f), "Sway", 2f);

            Transform moving = Make.Object("DYNAMIC").transform;
            Animator flag = Looping("Flag", moving, new Vector3(8f, 0f, 12f), "Wave", 1.5f);
            flag.gameObject.AddComponent<RandomStartAnimator>().randomStartTime = new MinMax { min = 0.2f, max = 0.8f };

            GameObject banner = Make.Object("Banner", moving, new Vector3(-8f, 0f, -4f));
            var clips = banner.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = "Flutter", length = 3f, wrapMode = WrapMode.Loop };
            clips.AddClip(clips.clip, clips.clip.name);
            banner.AddComponent<DefaultAnimationSpeed>().speed = 0.5f;
            banner.AddComponent<PlayAnimation>();

            Make.Add<AnimatorManager>("AnimatorManager");
            Make.Add<CurveHelper>("CurveHelper").easeInEaseOut = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
        }

        static Animator Looping(string name, Transform parent, Vector3 position, string state, float length) {
            var animator = Make.Add<Animator>(name, parent, position);
            animator.DefineState(state, length, true);
            animator.DefineEntry(state);
            return animator;
        }
        #endregion

        #region Ninjas
        /// A ninja's visuals, for the ninja builder to call with the ninja and its id: the trails
        /// (TrailMinion with two trail renderers), and VisualMinion on the body with the id's base,
        /// ghost and dash materials and its x-ray and glow fades. The body's renderer is the ninja's
        /// SkinnedMeshRenderer, made here under its Body if the ninja has none; its collider's bounds
        /// are what the x-ray tests against walls.
        public static void AddNinjaVisuals(GameObject ninja, int id) {
            var trails = new TrailRenderer[2];
            for (int i = 0; i < 2; i++) trails[i] = Make.Add<TrailRenderer>("Trail" + i, ninja.transform, new Vector3(i == 0 ? -0.3f : 0.3f, 1f, 0f));
            var trail = ninja.AddComponent<TrailMinion>();
            trail.trails = trails;
            trail.trailTime = 0.4f;
            trail.disableTime = 0.3f;

            if (ninja.GetComponentInChildren<SkinnedMeshRenderer>() == null) {
                Transform body = ninja.transform.Find("Body");
                Make.Add<SkinnedMeshRenderer>("Skin", body != null ? body : ninja.transform);
            }
            var visual = ninja.AddComponent<VisualMinion>();
            Material[] materials = Materials("Base", 0.3f);
            visual.baseMaterial = new VisualMinion.BaseMaterial { pink = materials[0], yellow = materials[1], turcus = materials[2] };
            materials = Materials("Ghost", 0.3f);
            visual.ghostMaterial = new VisualMinion.GhostMaterial { pink = materials[0], yellow = materials[1], turcus = materials[2] };
            materials = Materials("Dash", 0.3f);
            visual.dashMaterial = new VisualMinion.DashMaterial { pink = materials[0], yellow = materials[1], turcus = materials[2] };
            visual.xRayThickness = new FadeableGraphicsFloatLEGACY { fadeTime = 0.3f };
            visual.illuminance = new FadeableGraphicsFloatLEGACY { fadeTime = 0.2f };
            visual.xRaySmoothness = new FadeableGraphicsSingleFloat { fadeTime = 0.3f };
            Make.SetSerialized(visual.illuminance, "deselectedValue", 0.6f);
            Make.SetSerialized(visual.xRayThickness, "deselectedValue", 0.5f);
            visual.particlePosition = ninja.transform;
            visual.boundsCollider = ninja.GetComponent<Collider>();
            visual.rendererToCameraMask = ~0;
        }

        /// One VisualMinion material set (pink, yellow, turcus, in that order): grey-tinted, with
        /// the x-ray floats.
        static Material[] Materials(string prefix, float thickness) {
            var set = new Material[3];
            string[] colours = { "Pink", "Yellow", "Turcus" };
            for (int i = 0; i < 3; i++) {
                set[i] = Make.Material(prefix + colours[i]);
                set[i].SetColor("_Color", Color.white);
                set[i].SetFloat("_XrayThickness", thickness);
                set[i].SetFloat("_XraySmoothness", 0.4f);
            }
            return set;
        }
        #endregion

        /// Stands in for looking at the scene's light: shows the ambient colours the render settings
        /// hold, as the screen would show them.
        sealed class AmbientView : MonoBehaviour {
            public AmbientMode mode;
            public Color sky;
            public Color equator;
            public Color ground;

            void LateUpdate() {
                mode = RenderSettings.ambientMode;
                sky = RenderSettings.ambientSkyColor;
                equator = RenderSettings.ambientEquatorColor;
                ground = RenderSettings.ambientGroundColor;
            }
        }
    }
}
