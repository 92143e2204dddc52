// The developer's tools in a level: the DebugManager (hold one key and press another, see
// DebugManager.Update; off as its Awake leaves it until a developer ticks it on, the Host's `enable`
// command; useDebug on, so its "<time> [<id>] <text>" log lines print), the FPS canvas with
// its Update and FixedUpdate counters, the debug overlay that shows and hides them with the in-game
// debug controls (a button that opens the level editor), the screenshot mode (off; it hides the HUDs
// and the debug canvases, and its logo stays in the shot), the level editor's helper objects, which
// hide in play, and a sample RVO obstacle registered with the scene's RVOSimulator.
using Pathfinding.RVO;
using UnityEngine;

namespace Host {
    public static class DebugTools {
        public static void Build(Level level) {
            var debugManager = Make.Add<DebugManager>("DebugManager");
            debugManager.useDebug = true;

            Canvas fps = Make.Canvas("CanvasFPS");
            fps.gameObject.AddComponent<CanvasFPS>();
            Make.Text("FPSUpdate", fps.transform, new Vector2(-860f, 500f)).gameObject.AddComponent<FPSUpdateCounter>();
            Make.Text("FPSFixedUpdate", fps.transform, new Vector2(-860f, 440f)).gameObject.AddComponent<FPSFixedUpdateCounter>();

            Make.Object("DebugOverlay", null, Vector3.zero, typeof(DebugOverlay));

            Canvas controls = Make.Canvas("InGameDebugControl");
            controls.gameObject.AddComponent<InGameDebugControl>();
            Make.UI("LoadProTile", controls.transform, new Vector2(860f, 500f), new Vector2(160f, 80f), typeof(UnityEngine.UI.Image), typeof(LoadProTileButton));

            Canvas shot = Make.Canvas("Screenshot");
            var screenshot = Make.Disabled(shot.gameObject.AddComponent<ScreenshotSequence>());
            screenshot.logo = Make.UI("Logo", shot.transform, new Vector2(760f, -460f), new Vector2(300f, 100f), typeof(UnityEngine.UI.Image));
            screenshot.hideDuringScreenshots = new[] { level.hud.gameObject, Object.FindObjectOfType<FreezeManagerExtended>().gameObject, fps.gameObject, controls.gameObject };

            EditorScene.HelperObjects(level.root);

            Make.Object("RVOSimulator", null, Vector3.zero, typeof(RVOSimulator));
            Make.Object("RVOObstacle", level.root, Vector3.zero, typeof(SimpleRVOObstacle));
        }
    }
}
