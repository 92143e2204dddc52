// The monument puzzle, where the table says "monument": the monument hidden under the floor, with
// its revolver (the turning floor) carrying the two obelisks and the spots the ninjas standing on it
// are stuck to while it turns, the bounds of that floor, its sounds and clips, the path it opens on
// its first emergence and the cover it takes away; and its two targets: a hit on one makes it emerge
// (or emerge further), a hit on the other turns the revolver a quarter. Art is absent: its legacy
// clips only have lengths, and near their ends the obelisks, solid pillars, stand at the heights the
// clips would leave them at.
using UnityEngine;

namespace Host {
    public static class MonumentArea {
        public static readonly Vector3 Position = new Vector3(-8f, 0f, 6f);
        public static readonly Vector3 ShowNextTargetPosition = new Vector3(-3f, 0f, 0f);
        public static readonly Vector3 RotateTargetPosition = new Vector3(-10f, 0f, 0f);

        public static void Build(Level level) {
            if (!level.Holds("monument")) return;

            // The navigation manager refreshes the grid over the monument when it has risen or turned.
            if (UnityEngine.Object.FindObjectOfType<NavigationManager>() == null) Make.Object("NavigationManager", null, Vector3.zero, typeof(NavigationManager));

            GameObject go = Make.Object("Monument", level.root, Position);
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            AnimationClip hide = Make.AddClip(clips, "HideMonument", 1f);
            AnimationClip showFirst = Make.AddClip(clips, "ShowMonumentFirst", 2f);
            AnimationClip showSecond = Make.AddClip(clips, "ShowMonumentSecond", 2f);

            GameObject bounds = Make.Object("Bounds", go.transform, new Vector3(0f, 1f, 0f));
            var box = bounds.AddComponent<BoxCollider>();
            box.size = new Vector3(6f, 2f, 6f);
            box.isTrigger = true;
            box.enabled = false;

            Transform revolver = Make.Object("Revolver", go.transform).transform;
            var obeliskClips = revolver.gameObject.AddComponent<Animation>();
            obeliskClips.playAutomatically = false;
            obeliskClips.clip = Make.AddClip(obeliskClips, "TurnObelisks", 1f);
            Transform bottom = Obelisk("BottomObelisk", revolver, 2f);
            Transform top = Obelisk("TopObelisk", revolver, -2f);
            // The emerging clips bring the obelisks halfway up, then fully; the hiding clip takes
            // them down again.
            ClipEvents.On(clips)
                .At(showFirst.name, 0.9f, () => Raise(bottom, top, -1.5f))
                .At(showSecond.name, 0.9f, () => Raise(bottom, top, 0f))
                .At(hide.name, 0.9f, () => Raise(bottom, top, -3f));
            var sticks = new Transform[3];
            for (int id = 0; id < 3; id++) sticks[id] = Make.Object("StickNinja" + id, revolver).transform;

            GameObject path = Make.Object("MonumentPath", level.root, Position + new Vector3(0f, 0f, -4f));
            path.SetActive(false);
            GameObject cover = Make.Object("MonumentCover", level.root, Position);

            var monument = go.AddComponent<Monument>();
            monument.monumentAnimation = clips;
            monument.obeliskAnimation = obeliskClips;
            monument.boundsCollider = box;
            monument.revolver = revolver;
            monument.bottomObelisk = bottom;
            monument.topObelisk = top;
            monument.stickObjects = sticks;
            monument.rotationSpeed = 0.5f;
            monument.interpolationType = InterpolationType.SmoothStep;
            monument.focusCameraOnEmerge = true;
            monument.waitForCameraAtEmerge = false;
            monument.focusCameraSettings = new MoveCameraSettings();
            monument.retractCameraSettings = new RetractCameraSettings();
            monument.waitTimeBeforeMonument = 0.5f;
            monument.waitTimeAtMonument = 1f;
            monument.hideMonument = hide;
            monument.showMonumentFirst = showFirst;
            monument.showMonumentSecond = showSecond;
            monument.rotateSFX = Make.Source(Make.Object("RotateSound", go.transform), Make.Clip("RotateMonument", 2f));
            monument.firstEmergeSFX = Make.Source(Make.Object("FirstEmergeSound", go.transform), Make.Clip("FirstEmerge", 2f));
            monument.secondEmergeSFX = Make.Source(Make.Object("SecondEmergeSound", go.transform), Make.Clip("SecondEmerge", 2f));
            monument.freezeControls = true;
            monument.enableOnFirstEmerge = new[] { path };
            monument.disableOnFirstEmerge = new[] { cover };

            Target(level, "MonumentShowNext", ShowNextTargetPosition, monument, MonumentAction.ShowNext);
            Target(level, "MonumentRotate", RotateTargetPosition, monument, MonumentAction.Rotate);
        }

        /// An obelisk, a solid pillar among the walls, hidden under the floor until the monument
        /// emerges.
        static Transform Obelisk(string name, Transform revolver, float x) {
            GameObject go = Make.Object(name, revolver, new Vector3(x, -3f, 0f));
            go.layer = Ninjas.WallLayer;
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1.5f, 0f);
            box.size = new Vector3(1f, 3f, 1f);
            return go.transform;
        }

        static void Raise(Transform bottom, Transform top, float y) {
            bottom.localPosition = new Vector3(bottom.localPosition.x, y, 0f);
            top.localPosition = new Vector3(top.localPosition.x, y, 0f);
        }

        /// A target a missile hits: a post with its collider, telling the monument what to do; a
        /// shuriken can be aimed at it.
        static void Target(Level level, string name, Vector3 position, Monument monument, MonumentAction action) {
            GameObject go = Make.Object(name, level.root, position);
            go.AddComponent<SphereCollider>().radius = 0.5f;
            var receiver = go.AddComponent<MissileReceiverMonument>();
            receiver.monument = monument;
            receiver.monumentAction = action;
            go.AddComponent<Aimable>();
        }
    }
}
