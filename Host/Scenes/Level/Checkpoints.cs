// Death and checkpoints: the CheckpointManager, two checkpoints on the ninjas' way (checkpoint 0
// just in front of the spawn tube at (0, 0, -5), where every ninja starts mapped, and checkpoint 1
// at (3, 0, 3) on the way to the goal tube), a toxic pool east at (13, 0, 0) that kills a ninja
// walking in (KillType.Toxic), a hole north-east at (12, 0, 16) that a ninja falls into, and the
// same fall kill under the whole level for a ninja that walks off the floor's edge. The ninjas' explosion and the ground
// stain go to the effects pool as prefabs. Where the table says "vat" or "fallin", turquoise starts
// the level apart at its individual checkpoint at (-6, 0, -14), held in a vat or falling in until
// another ninja walks into the checkpoint; a death before that holds it there again, one after it
// respawns it at checkpoint 0. By a vat, a zone shows the vat to the leader walking in.
// AddNinjaParts gives a ninja its death, its individual spawn (turquoise's vat where the level has
// one, a fall-in otherwise) and the collider other things touch it by, for the ninja builder to call.
using UnityEngine;

namespace Host {
    public static class Checkpoints {
        public static readonly Vector3 FirstCheckpoint = new Vector3(0f, 0f, -5f);
        public static readonly Vector3 SecondCheckpoint = new Vector3(3f, 0f, 3f);
        public static readonly Vector3 KillZone = new Vector3(13f, 0f, 0f);
        /// The hole's trigger lies under the floor's gap there, where a falling ninja drops into it.
        public static readonly Vector3 FallArea = new Vector3(12f, -3f, 16f);
        public static readonly Vector3 IndividualPosition = new Vector3(-6f, 0f, -14f);
        /// Turquoise: the ninja with an individual checkpoint.
        public const int IndividualNinja = 1;
        const int KillZoneLayer = 2;

        /// Where a checkpoint sets each ninja down when they respawn there, around its middle.
        static readonly Vector3[] Handles = { new Vector3(0f, 0f, 1f), new Vector3(-1f, 0f, -0.5f), new Vector3(1f, 0f, -0.5f) };

        public static void Build(Level level) {
            Make.Object("CheckpointManager", null, Vector3.zero, typeof(CheckpointManager));
            Checkpoint(level, 0, FirstCheckpoint, new Vector3(4f, 2f, 1.5f));
            Checkpoint(level, 1, SecondCheckpoint, new Vector3(3f, 2f, 2f));

            // The project's collision matrix: the kill zones (on Unity's Ignore Raycast layer) meet
            // only the ninjas' minion colliders, not the other parts a ninja carries (its pulse).
            for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(KillZoneLayer, layer, layer != Ninjas.MinionLayer);
            KillNinjaOnTouch pool = Zone("ToxicPool", level, KillZone);
            pool.killType = KillType.Toxic;
            KillNinjaOnTouch hole = Zone("Hole", level, FallArea);
            hole.fallKill = true;
            hole.killType = KillType.Fall;
            // Under the whole level, past the floor's edges, the same fall kill.
            KillNinjaOnTouch abyss = Zone("Abyss", level, new Vector3(0f, -3f, 2f));
            abyss.GetComponent<BoxCollider>().size = new Vector3(80f, 2f, 80f);
            abyss.fallKill = true;
            abyss.killType = KillType.Fall;
            if (level.Holds("vat") || level.Holds("fallin")) Individual(level);

            Prefabs(level);
        }

        /// Turquoise's individual checkpoint: its trigger, which the current ninja walks into to get
        /// turquoise out, the spot turquoise is held at (its TurcusSpawn), what shows it reached and
        /// turquoise's glyph. It starts on, which holds turquoise there from the level's start.
        static void Individual(Level level) {
            GameObject go = Make.Object("IndividualCheckpoint", level.root, IndividualPosition);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(2f, 2f, 2f);
            box.isTrigger = true;
            var checkpoint = go.AddComponent<IndividualCheckpoint>();
            checkpoint.id = 5;
            checkpoint.ninjaID = IndividualNinja;
            checkpoint.nextCheckpointID = 0;
            checkpoint.moveCameraSettings = new MoveCameraSettings();
            checkpoint.spawnPosition = Make.Object("TurcusSpawn", go.transform, new Vector3(0f, 0f, -2f)).AddComponent<TurcusSpawn>().transform;
            checkpoint.reachedVisual = Make.Object("Reached", go.transform);
            checkpoint.reachedVisual.AddComponent<MeshRenderer>().material = Make.Material("CheckpointReached");
            checkpoint.reachedVisual.SetActive(false);
            checkpoint.glyph = Make.Object("Glyph", go.transform, new Vector3(0f, 0.05f, -2f));
            checkpoint.glyph.AddComponent<SpriteRenderer>().sprite = Make.Sprite("Glyph" + IndividualNinja);
            checkpoint.glyph.SetActive(false);

            if (level.Holds("vat")) {
                GameObject zone = Make.Object("VatZone", level.root, IndividualPosition + new Vector3(-2.5f, 0f, 0f));
                var zoneBox = zone.AddComponent<BoxCollider>();
                zoneBox.center = new Vector3(0f, 1f, 0f);
                zoneBox.size = new Vector3(1f, 2f, 4f);
                zoneBox.isTrigger = true;
                var external = Make.Disabled(zone.AddComponent<ExternalTriggerVat>());
                external.interactOnLeaderOnly = true;
                external.enableOnlyOnce = true;
            }
        }

        /// A checkpoint: its trigger, the handles the ninjas respawn on, what shows it reached and the
        /// glyph of each ninja mapped to it. The component is off until a respawn here enables it;
        /// its animator plays SpawnCheckpoint (1 s here) when Enabled is set, in place of the asset's
        /// controller.
        static void Checkpoint(Level level, int id, Vector3 position, Vector3 size) {
            GameObject go = Make.Object("Checkpoint" + id, level.root, position);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = size;
            box.isTrigger = true;

            var animator = go.AddComponent<Animator>();
            animator.DefineState("SpawnCheckpoint", 1f);
            animator.DefineTransition(null, "Enabled", true, "SpawnCheckpoint");
            animator.enabled = false;

            var checkpoint = go.AddComponent<GenericCheckpoint>();
            checkpoint.id = id;
            checkpoint.handleNinja0 = Make.Object("HandleNinja0", go.transform, Handles[0]).transform;
            checkpoint.handleNinja1 = Make.Object("HandleNinja1", go.transform, Handles[1]).transform;
            checkpoint.handleNinja2 = Make.Object("HandleNinja2", go.transform, Handles[2]).transform;
            checkpoint.reachedVisual = Make.Object("Reached", go.transform);
            checkpoint.reachedVisual.AddComponent<MeshRenderer>().material = Make.Material("CheckpointReached");
            checkpoint.reachedVisual.SetActive(false);
            checkpoint.glyphs = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                checkpoint.glyphs[i] = Make.Object("Glyph" + i, go.transform, Handles[i] + new Vector3(0f, 0.05f, 0f));
                checkpoint.glyphs[i].AddComponent<SpriteRenderer>().sprite = Make.Sprite("Glyph" + i);
                checkpoint.glyphs[i].SetActive(false);
            }
            checkpoint.enabled = false;
        }

        /// A trigger box that kills the ninja whose collider enters it, on Unity's Ignore Raycast
        /// layer, so that the ninjas' ground checks do not stand on it.
        static KillNinjaOnTouch Zone(string name, Level level, Vector3 position) {
            GameObject go = Make.Object(name, level.root, position);
            go.layer = KillZoneLayer;
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(3f, 2f, 3f);
            box.isTrigger = true;
            return go.AddComponent<KillNinjaOnTouch>();
        }

        /// The explosion a ninja dies in (its clip 1 s, with particles) and the stain a laser leaves
        /// (0.8 s), kept off as prefabs are.
        static void Prefabs(Level level) {
            GameObject prefabs = Make.Object("DeathPrefabs");
            prefabs.SetActive(false);

            GameObject explosion = Make.Object("ExplosionMinion", prefabs.transform);
            explosion.AddComponent<ParticleSystem>();
            Clip(explosion, "ExplosionMinion", 1f);
            var explosionItem = explosion.AddComponent<ExplosionMinion>();
            explosionItem.enabled = false;

            GameObject stain = Make.Object("Stain", prefabs.transform);
            Clip(stain, "Stain", 0.8f);
            Make.Object("Decal", stain.transform).AddComponent<MeshRenderer>().enabled = false;
            var stainItem = stain.AddComponent<Stain>();
            stainItem.enabled = false;

            Make.AddPrefabs(level.effectsPool, explosionItem, stainItem);
        }

        static void Clip(GameObject go, string name, float seconds) {
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = name, length = seconds };
            clips.AddClip(clips.clip, name);
        }

        #region Ninja parts
        /// What a ninja needs to die and respawn, for the ninja builder to call with the ninja and
        /// its id: DeathMinion (off until the ninja dies), a fall-in spawn that stays off unless the
        /// level gives the ninja an individual checkpoint, and the collider tagged "minion" that kill
        /// zones, bombs and the other ninjas touch it by (a trigger sphere on a kinematic body, with
        /// DetectionMinionCollider telling the ninja's pickup whom it met).
        public static void AddNinjaParts(Level level, GameObject ninja, int id) {
            GameObject collider = Make.Object("MinionCollider", ninja.transform);
            collider.tag = "minion";
            collider.layer = Ninjas.MinionLayer;
            var sphere = collider.AddComponent<SphereCollider>();
            sphere.center = new Vector3(0f, 0.8f, 0f);
            sphere.radius = 0.4f;
            sphere.isTrigger = true;
            collider.AddComponent<Rigidbody>().isKinematic = true;
            collider.AddComponent<DetectionMinionCollider>();

            var death = ninja.AddComponent<DeathMinion>();
            death.markerNinja = ninja.GetComponentInChildren<MarkerNinja>();
            death.timeToDeathRotation = 0.2f;
            death.fallTime = 1f;
            death.enabled = false;

            Animator body = ninja.GetComponentInChildren<Animator>(true);
            if (level.Holds("vat") && id == IndividualNinja) {
                ninja.AddComponent<VatNinja>().enabled = false;
                // The body's vat states in place of the controller's: waiting in the vat, the
                // break-out (1.5 s), then standing again.
                body.DefineInteger("VatState", -1);
                body.DefineState("InVat", 1f, true);
                body.DefineState("VatBreakMinion", 1.5f);
                body.DefineTransition(null, "VatState", AnimatorHash.VatStateDefault, "InVat");
                body.DefineTransition("InVat", "VatState", AnimatorHash.VatStateGetOut, "VatBreakMinion");
                body.DefineTransition("VatBreakMinion", "VatState", AnimatorHash.VatStateAnimationComplete, Audio.RestState);
                body.DefineTransition("InVat", "VatState", AnimatorHash.VatStateCancelled, Audio.RestState);
            }
            else {
                ninja.AddComponent<FallSpawnNinja>().enabled = false;
                // The body's fall-in (1 s) in place of the controller's, entered as the spawn
                // starts and left once it is done or cancelled.
                body.DefineInteger("FallState", -2);
                body.DefineState("DarkFallMinion", 1f);
                body.DefineTransition(null, "FallState", 0, "DarkFallMinion");
                body.DefineTransition("DarkFallMinion", "FallState", 1, Audio.RestState);
                body.DefineTransition("DarkFallMinion", "FallState", -1, Audio.RestState);
            }
            // The jump down from the spawn tube and the landing, in place of the controller's; the
            // landing clip's event, and the fall-in's at its end, is the game's FallImpact.
            body.DefineState("JumpBodyMinion", 1f, true);
            body.DefineState("LandBodyMinion", 0.3f, false, Audio.RestState);
            body.DefineTransition(null, "Jump", true, "JumpBodyMinion");
            body.DefineTransition("JumpBodyMinion", "Jump", false, "LandBodyMinion");
            var functions = body.GetComponent<AnimationFunctionsMinion>();
            ClipEvents.On(body).At("LandBodyMinion", 0f, functions.FallImpact).At("DarkFallMinion", 1f, functions.FallImpact);
        }
        #endregion
    }
}
