// The "_proTileMapEditor" scene, standing for the 3D map editor the developer builds levels in: the
// editor's engine (it says the editor runs while the scene is loaded), its MapEditorCamera, and the
// level's helper objects that show only here: a grid (HideInGame, its children too), a spawn marker
// (HideRendererAtAwake), a label (HideObjectAtStart), and a sign turning to the editor's camera
// (LookAtCameraInLevelEditor). The level scenes hold the same helper objects, hidden in play.
using UnityEngine;

namespace Host {
    public static class EditorScene {
        public const string Name = "_proTileMapEditor";

        public static void Build() {
            // Set before the scene's objects wake: they read it in Awake and Start.
            uteGLOBAL3dMapEditor.isEditorRunning = true;
            Make.Object("uteMapEditorEngine", null, Vector3.zero, typeof(MapEditorEngine));
            GameObject camera = Make.Object("MapEditorCamera", null, new Vector3(0f, 20f, -20f));
            camera.transform.eulerAngles = new Vector3(45f, 0f, 0f);
            camera.AddComponent<Camera>();
            Make.EventSystem();

            Transform root = Make.Object("STATIC").transform;
            Make.Object("DYNAMIC");
            HelperObjects(root);
            GameObject sign = Make.Object("EditorSign", root, new Vector3(4f, 0f, 0f), typeof(LookAtCameraInLevelEditor));
            sign.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("EditorSign");
        }

        /// The level editor's helper objects under a level's root.
        public static void HelperObjects(Transform root) {
            GameObject grid = Make.Object("EditorGrid", root, Vector3.zero);
            grid.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("EditorGrid");
            GameObject line = Make.Object("GridLine", grid.transform, Vector3.zero);
            line.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("EditorGrid");
            grid.AddComponent<HideInGame>();

            GameObject marker = Make.Object("SpawnMarker", root, new Vector3(0f, 0f, -5f), typeof(HideRendererAtAwake));
            marker.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("SpawnMarker");

            Make.Object("EditorLabel", root, new Vector3(0f, 2f, 0f), typeof(HideObjectAtStart));
        }

        /// Stands in for the map editor's engine: the editor runs as long as its scene is loaded, so
        /// the flag drops when this object goes with the scene and a play scene loads.
        sealed class MapEditorEngine : MonoBehaviour {
            void OnDestroy() {
                uteGLOBAL3dMapEditor.isEditorRunning = false;
            }
        }
    }
}
