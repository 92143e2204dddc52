// The level scenes (build indexes 1 to Count): one builder serves every index; what each index holds
// is written in one table, and each part of a level has its builder under Scenes/Level/.
using System;
using UnityEngine;

namespace Host {
    /// What a level's builders share while the scene is made.
    public sealed class Level {
        public readonly int index;
        readonly string[] holds;

        public Level(int index, string holds) {
            this.index = index;
            this.holds = holds.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// Whether this level holds a part named in the table.
        public bool Holds(string part) {
            return Array.IndexOf(holds, part) >= 0;
        }

        public Camera camera;
        public Canvas hud;
        public Transform root;
        public readonly GameObject[] ninjas = new GameObject[3];

        // Made by LevelCore: the floor, the spawn tube (StartLevel, its handles HandleNinja0..2), the
        // goal tube (EndLevel, its spots HandleNinja0..2, its Trigger) and the effects pool, to which
        // an area's builder adds its pooled effects' prefabs.
        public Transform floor;
        public Transform spawnTube;
        public Transform goalTube;
        public EffectsPool effectsPool;
    }

    public static class LevelScene {
        /// What each build index holds (index 0 is the Menu scene).
        static readonly string[] Table = {
            "",
            "basics",
            "guards noise doors tutorial ghost skipintro screenshot fallin",
            "guards story robots stoptime showgoal",
            "monument dispatch levelandgoal",
            "final vat",
        };

        public static int Count {
            get { return Table.Length - 1; }
        }

        public static string Name(int index) {
            return "Level" + index;
        }

        public static void Build(int index) {
            var level = new Level(index, Table[index]);
            // AnimatorHash fills the animator parameter ids when it wakes, before anything uses them.
            Make.Object("AnimatorHash", null, Vector3.zero, typeof(AnimatorHash));
            level.root = Make.Object("Level").transform;
            level.camera = Make.MainCamera(new Vector3(0f, 12f, -10f), new Vector3(50f, 0f, 0f));
            Make.EventSystem();
            // area builders
            LevelCore.Build(level);
            Ninjas.Build(level);
            Wheel.Build(level);
            Checkpoints.Build(level);
            Guards.Build(level);
            Robots.Build(level);
            Noise.Build(level);
            Doors.Build(level);
            MonumentArea.Build(level);
            Audio.Build(level);
            Lighting.Build(level);
            Skills.Build(level);
            CameraRig.Build(level);
            DebugTools.Build(level);
            Tutorial.Build(level);
            Story.Build(level);
            Final.Build(level);
        }
    }
}
