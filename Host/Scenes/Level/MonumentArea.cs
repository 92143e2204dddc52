// The monument puzzle, where the table says "monument": the monument hidden under the floor, with
// its revolver (the turning floor) carrying the two obelisks and the spots the ninjas standing on it
// are stuck to while it turns, the bounds of that floor, its sounds and clips, the path it opens on
// its first emergence and the cover it takes away; and its two targets: a hit on one makes it emerge
// (or emerge further), a hit on the other turns the revolver a quarter. Art is absent: its legacy
// clips only have lengths. Monument and its targets are not in the game's build until the camera,
// freeze and wheel managers they call are, so they are added by name, with the same inspector values,
// as soon as they are built.
using System;
using UnityEngine;

namespace Host {
    public static class MonumentArea {
        public static readonly Vector3 Position = new Vector3(-8f, 0f, 6f);
        public static readonly Vector3 ShowNextTargetPosition = new Vector3(-3f, 0f, 0f);
        public static readonly Vector3 RotateTargetPosition = new Vector3(-10f, 0f, 0f);

        public static void Build(Level level) {
            if (!level.Holds("monument")) return;
            if (typeof(MonumentAction).Assembly.GetType("Monument") == null) return;

            // The navigation manager refreshes the grid over the monument when it has risen or turned.
            if (UnityEngine.Object.FindObjectOfType<NavigationManager>() == null) Make.Object("NavigationManager", null, Vector3.zero, typeof(NavigationManager));

            GameObject go = Make.Object("Monument", level.root, Position);
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            AnimationClip hide = Clip(clips, "HideMonument", 1f);
            AnimationClip showFirst = Clip(clips, "ShowMonumentFirst", 2f);
            AnimationClip showSecond = Clip(clips, "ShowMonumentSecond", 2f);

            GameObject bounds = Make.Object("Bounds", go.transform, new Vector3(0f, 1f, 0f));
            var box = bounds.AddComponent<BoxCollider>();
            box.size = new Vector3(6f, 2f, 6f);
            box.isTrigger = true;
            box.enabled = false;

            Transform revolver = Make.Object("Revolver", go.transform).transform;
            var obeliskClips = revolver.gameObject.AddComponent<Animation>();
            obeliskClips.playAutomatically = false;
            obeliskClips.clip = Clip(obeliskClips, "TurnObelisks", 1f);
            Transform bottom = Make.Object("BottomObelisk", revolver, new Vector3(2f, 0f, 0f)).transform;
            Transform top = Make.Object("TopObelisk", revolver, new Vector3(-2f, 0f, 0f)).transform;
            var sticks = new Transform[3];
            for (int id = 0; id < 3; id++) sticks[id] = Make.Object("StickNinja" + id, revolver).transform;

            GameObject path = Make.Object("MonumentPath", level.root, Position + new Vector3(0f, 0f, -4f));
            path.SetActive(false);
            GameObject cover = Make.Object("MonumentCover", level.root, Position);

            Component monument = AddByName(go, "Monument");
            Set(monument, "monumentAnimation", clips);
            Set(monument, "obeliskAnimation", obeliskClips);
            Set(monument, "boundsCollider", box);
            Set(monument, "revolver", revolver);
            Set(monument, "bottomObelisk", bottom);
            Set(monument, "topObelisk", top);
            Set(monument, "stickObjects", sticks);
            Set(monument, "rotationSpeed", 0.5f);
            Set(monument, "interpolationType", InterpolationType.SmoothStep);
            Set(monument, "focusCameraOnEmerge", true);
            Set(monument, "waitForCameraAtEmerge", false);
            Set(monument, "focusCameraSettings", new MoveCameraSettings());
            Set(monument, "retractCameraSettings", new RetractCameraSettings());
            Set(monument, "waitTimeBeforeMonument", 0.5f);
            Set(monument, "waitTimeAtMonument", 1f);
            Set(monument, "hideMonument", hide);
            Set(monument, "showMonumentFirst", showFirst);
            Set(monument, "showMonumentSecond", showSecond);
            Set(monument, "rotateSFX", Make.Source(Make.Object("RotateSound", go.transform), Make.Clip("RotateMonument", 2f)));
            Set(monument, "firstEmergeSFX", Make.Source(Make.Object("FirstEmergeSound", go.transform), Make.Clip("FirstEmerge", 2f)));
            Set(monument, "secondEmergeSFX", Make.Source(Make.Object("SecondEmergeSound", go.transform), Make.Clip("SecondEmerge", 2f)));
            Set(monument, "freezeControls", true);
            Set(monument, "enableOnFirstEmerge", new[] { path });
            Set(monument, "disableOnFirstEmerge", new[] { cover });

            Target(level, "MonumentShowNext", ShowNextTargetPosition, monument, "ShowNext");
            Target(level, "MonumentRotate", RotateTargetPosition, monument, "Rotate");
        }

        /// A target a missile hits: a post with its collider, telling the monument what to do; a
        /// shuriken can be aimed at it.
        static void Target(Level level, string name, Vector3 position, Component monument, string action) {
            GameObject go = Make.Object(name, level.root, position);
            go.AddComponent<SphereCollider>().radius = 0.5f;
            Component receiver = AddByName(go, "MissileReceiverMonument");
            Set(receiver, "monument", monument);
            Set(receiver, "monumentAction", Enum.Parse(typeof(MonumentAction), action));
            go.AddComponent<Aimable>();
        }

        static AnimationClip Clip(Animation clips, string name, float seconds) {
            var clip = new AnimationClip { name = name, length = seconds };
            clips.AddClip(clip, name);
            return clip;
        }

        #region Not yet in the game's build
        static Component AddByName(GameObject go, string typeName) {
            Type type = typeof(MonumentAction).Assembly.GetType(typeName);
            return type == null ? null : go.AddComponent(type);
        }

        static void Set(Component component, string field, object value) {
            if (component != null) component.GetType().GetField(field).SetValue(component, value);
        }
        #endregion
    }
}
