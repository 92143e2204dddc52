// The level's guards, where the table says "guards": the GuardManager with two guards placed
// under it as prefab copies (the guard prefab itself is kept off in the scene), the route
// markers they patrol (WaypointGuard, with their waits), a wall to hide behind, and the pooled
// effects the guards claim (question mark, crosshair, laser core and blast, stain, hearts,
// show/hide puffs, path spark). A guard carries every guard-side part: control, patrol, the
// agent that walks it, notice and search, spot and laser, stun, love, the turning parts (head,
// neck, shoulders, projector) and their animations, its light cone (spot) and the wider halo it
// notices in, the floor spotlight, the visual and debug parts (guard 0 also the agent's live
// values), and its sounds. Art is absent: the guard's animator is given its states here in place
// of the controller (idle, walking, the turns and the laser shot, each entered while its bool is
// set), and the laser clip's Fire event is raised at 0.6 of the shot.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Host {
    public static class Guards {
        /// The guards' layer; the walls (Ninjas.WallLayer) are what blocks their sight and laser.
        public const int GuardLayer = 10;

        /// Guard 0 walks a triangle in the west, guard 1 back and forth in the east, each starting at
        /// its waypoint 0; neither sees the spawn tube where the ninjas wait.
        public static readonly Vector3[] Route0 = { new Vector3(-8f, 0f, 2f), new Vector3(-8f, 0f, 8f), new Vector3(-12f, 0f, 8f) };
        public static readonly float[] Waits0 = { 1f, 2f, 1.5f };
        public static readonly Vector3[] Route1 = { new Vector3(8f, 0f, 2f), new Vector3(8f, 0f, 9f) };
        public static readonly float[] Waits1 = { 2f, 2f };

        /// A wall west of guard 1's way, from z 2 to 7: a ninja just west of it stands in the halo the
        /// guard notices in but out of its sight, wherever on its way the guard is.
        public static readonly Vector3 WallPosition = new Vector3(5.8f, 1f, 4.5f);

        /// The laser shot's length, and the moment its clip fires.
        const float ShotLength = 1f;
        const float FireAt = 0.6f;

        public static void Build(Level level) {
            if (!level.Holds("guards")) return;

            Pool(level);
            Robots.SensorsMeetOnlyNinjas();

            // Made before its holder goes off, as the parts look up the guard's animator in it.
            GameObject prefabs = Make.Object("GuardPrefabs");
            GameObject prefab = Guard("Guard", prefabs.transform, Vector3.zero);
            prefabs.SetActive(false);

            // At the root, made after the effects pool, so the pool's ready items wake before the
            // guards that claim them.
            var manager = Make.Add<GuardManager>("GuardManager");
            manager.enemyPrefab = prefab;
            manager.initialEnemyCount = 2;
            manager.restPosition = new Vector3(0f, -20f, 0f);
            // The guards placed in the scene are the manager's pool, which gives them their routes;
            // guard 0 shows its agent's live values.
            GameObject guard0 = Guard("Guard0", manager.transform, Route0[0]);
            guard0.AddComponent<DebugNavMeshAgent>();
            Make.SetSerialized(manager, "enemiesAll", new List<GameObject> {
                guard0,
                Guard("Guard1", manager.transform, Route1[0]),
            });
            Make.Object("PriorityManager", null, Vector3.zero, typeof(PriorityManager));

            Transform routes = Make.Object("GuardRoutes", level.root).transform;
            Route(routes, 0, Route0, Waits0, false);
            Route(routes, 1, Route1, Waits1, true);

            GameObject wall = Make.Object("Wall", level.root, WallPosition);
            wall.layer = Ninjas.WallLayer;
            wall.AddComponent<BoxCollider>().size = new Vector3(0.4f, 2f, 5f);
        }

        /// A route's markers, waypoint 0 (the spawnpoint) facing waypoint 1.
        static void Route(Transform parent, int enemyID, Vector3[] points, float[] waits, bool moveHead) {
            for (int i = 0; i < points.Length; i++) {
                GameObject go = Make.Object("Waypoint" + enemyID + "_" + i, parent, points[i]);
                var waypoint = go.AddComponent<WaypointGuard>();
                waypoint.enemyID = enemyID;
                waypoint.waypointID = i;
                waypoint.waitForSeconds = waits[i];
                waypoint.moveHeadDuringStationary = moveHead;
                go.transform.rotation = Quaternion.LookRotation(points[(i + 1) % points.Length] - points[i]);
            }
        }

        #region Guard
        internal static GameObject Guard(string name, Transform parent, Vector3 position) {
            GameObject go = Make.Object(name, parent, position);
            go.tag = "guard";
            go.layer = GuardLayer;

            var agent = go.AddComponent<NavMeshAgent>();
            agent.speed = 2.5f;
            agent.angularSpeed = 360f;
            go.AddComponent<Rigidbody>().isKinematic = true;
            var body = go.AddComponent<BoxCollider>();
            body.center = new Vector3(0f, 1f, 0f);
            body.size = new Vector3(0.8f, 2f, 0.8f);

            // The model under the animator, and the turning parts: shoulders, neck (head left and
            // right), head (up and down) and the projector on it, with the laser's start.
            GameObject model = Make.Object("Model", go.transform);
            var modelRenderer = model.AddComponent<MeshRenderer>();
            modelRenderer.sharedMaterial = Make.Material("Guard");
            Animator animator = model.AddComponent<Animator>();
            States(animator);
            Transform shoulders = Make.Object("Shoulders", go.transform, new Vector3(0f, 1.4f, 0f)).transform;
            Transform neck = Make.Object("Neck", shoulders, new Vector3(0f, 0.3f, 0f)).transform;
            Transform head = Make.Object("Head", neck, new Vector3(0f, 0.2f, 0f)).transform;
            Transform projector = Make.Object("Projector", head, new Vector3(0f, 0.1f, 0.2f)).transform;
            Transform laserStart = Make.Object("LaserStart", head, new Vector3(0f, 0f, 0.4f)).transform;
            Transform elementPosition = Make.Object("ElementPosition", go.transform, new Vector3(0f, 2.6f, 0f)).transform;
            Transform heartPosition = Make.Object("HeartPosition", go.transform, new Vector3(0f, 2.4f, 0f)).transform;

            Rotator<ShoulderLeftRight>(go, shoulders, -40f, 40f, 0f);
            Rotator<HeadLeftRight>(go, neck, -70f, 70f, 0f);
            Rotator<HeadUpDown>(go, head, -20f, 30f, 10f);
            Rotator<ProjectorUpDown>(go, projector, -20f, 30f, 10f);

            var control = Make.Disabled(go.AddComponent<ControlGuard>());
            control.enemyType = KillType.Guardbot;

            var walker = Make.Disabled(go.AddComponent<NavMeshAgentGuard>());
            walker.turnAroundAngle = 135f;
            walker.turnAroundSpeed = 1f;

            Make.Disabled(go.AddComponent<PatrolGuard>()).movementSettings = Settings(0.8f, 0.2f, 180f);
            Make.Disabled(go.AddComponent<LookAtWaypointsGuard>()).lookSettings = new LookSettings {
                headLeftRightSpeed = 4f, shoulderLeftRightSpeed = 3f, headUpDownSpeed = 4f
            };
            Make.Disabled(go.AddComponent<LineUp>()).baseSpeed = 10f;

            // Search runs on a child of its own and turns the root's parts.
            GameObject searchObject = Make.Object("Search", go.transform);
            var search = Make.Disabled(searchObject.AddComponent<SearchGuard2>());
            search.rootTransform = go.transform;
            search.speed = 0.5f;
            search.headCurve = Curve(0f, 0f, 0.25f, -60f, 0.75f, 60f, 1f, 0f);
            search.shoulderCurve = Curve(0f, 0f, 0.25f, -30f, 0.75f, 30f, 1f, 0f);

            var notice = Make.Disabled(go.AddComponent<NoticeGuard>());
            notice.searchGuard = search;
            notice.elementPosition = elementPosition;
            notice.movementSettings = Settings(1.5f, 0.5f, 180f);
            notice.lookAtSpeed = 4f;
            notice.lookAtAngle = 45f;
            notice.headAttentionMovement = new AnimationCurveSet { curve = Curve(0f, 0f, 0.5f, -15f, 1f, 0f), length = 1f, speed = 1f };
            notice.isDebugable = true;

            var spot = Make.Disabled(go.AddComponent<SpotGuard>());
            spot.head = head;
            spot.searchGuard = search;
            spot.raycastMask = 1 << Ninjas.WallLayer;
            spot.movementSettings = Settings(0.5f, 0.5f, 270f);
            spot.fireDistance = 4f;
            spot.fireAngle = 10f;
            spot.lookAtSpeed = 8f;
            spot.loseTargetTime = 1.5f;
            spot.isDebugable = true;

            Make.Disabled(go.AddComponent<StunGuard>()).stunTime = 3f;
            Make.Disabled(go.AddComponent<RotateGuard>());
            var turnAround = Make.Disabled(go.AddComponent<TurnAroundGuard>());
            turnAround.headUpDownAnimation = AnimationCurve.Constant(0f, 1f, 1f);
            turnAround.flipUVatNormalizedTime = 0.5f;
            turnAround.idleBeforeTurnAround = 0.2f;
            var lookLeft = Make.Disabled(go.AddComponent<AnimateLeftLook>());
            lookLeft.headCurve = Curve(0f, 0f, 0.5f, -1f, 1f, 0f);
            lookLeft.shoulderCurve = Curve(0f, 0f, 0.5f, -0.5f, 1f, 0f);
            lookLeft.smoothSpeed = 10f;
            var lookRight = Make.Disabled(go.AddComponent<AnimateRightLook>());
            lookRight.headCurve = Curve(0f, 0f, 0.5f, 1f, 1f, 0f);
            lookRight.shoulderCurve = Curve(0f, 0f, 0.5f, 0.5f, 1f, 0f);
            lookRight.smoothSpeed = 10f;
            var love = Make.Disabled(go.AddComponent<LoveGuard>());
            love.heartPosition = heartPosition;
            love.numberOfDanceAnimations = 1;
            // The guard's own noise maker: it rings around the guard every 5 s while on, though
            // nothing in the game switches it on.
            var noiseMaker = Make.Disabled(go.AddComponent<NoiseMakerGuard>());
            noiseMaker.frameSkip = new FrameSkip { updateFrequency = 5f };
            noiseMaker.noiseSize = 5f;

            var laser = Make.Disabled(go.AddComponent<LaserGuard>());
            laser.startTransform = laserStart;
            laser.head = head;
            laser.raycastMask = 1 << Ninjas.WallLayer;
            laser.duration = 0.5f;
            laser.coolDown = 0.5f;
            laser.crosshairOffsetY = 0.05f;
            laser.showCrosshair = true;
            laser.coreKill = true;

            go.AddComponent<DebugGuard>();
            Visual(go, elementPosition, body);
            go.AddComponent<Seeker>();
            go.AddComponent<VisualPathGuard>();
            var xRay = Make.Disabled(go.AddComponent<XRayControl>());
            xRay.xRayRenderers = new Renderer[] { modelRenderer };
            xRay.hiddenMask = 1 << Ninjas.WallLayer;
            Make.Disabled(go.AddComponent<Aimable>());
            var detection = go.AddComponent<DetectionGuard>();
            detection.head = head;
            detection.raycastMask = 1 << Ninjas.WallLayer;
            detection.useVolumetricLight = true;

            // The light cone the guard spots in, and the wider halo it notices in, both turning
            // with the neck; line of sight is taken from the head.
            LightVolume("LightCone", neck, go.transform, head, VolumetricLightCollider.DetectionType.Spot, new Vector3(0f, -0.7f, 3.5f), new Vector3(3f, 2f, 6f));
            LightVolume("NoticeHalo", neck, go.transform, head, VolumetricLightCollider.DetectionType.Notice, new Vector3(0f, -0.7f, 5f), new Vector3(7f, 2f, 9f));
            Spotlight(go, head);

            Audio.AddGuardSounds(go);
            var functions = model.GetComponent<AnimationFunctionsGuard>();
            ClipEvents.On(animator).At("ShootLaser", FireAt, () => Make.Invoke(functions, "Fire"));
            return go;
        }

        /// The animator's states in place of the controller: each is entered while its bool is set
        /// and left for Idle when it is cleared; walking only starts from Idle.
        static void States(Animator animator) {
            animator.DefineState("Idle", 1f, true);
            animator.DefineState(Audio.GuardStepState, 1f, true);
            animator.DefineState("TurnLeft", 0.8f);
            animator.DefineState("TurnRight", 0.8f);
            animator.DefineState("TurnAround", 1.2f);
            animator.DefineState("ShootLaser", ShotLength);
            foreach (string state in new[] { "TurnAround", "TurnLeft", "TurnRight", "ShootLaser" }) {
                animator.DefineTransition(null, state, true, state);
                animator.DefineTransition(state, state, false, "Idle");
            }
            animator.DefineState("Dance", 2f, true);
            animator.DefineTransition("Idle", "DanceLaser", true, "Dance");
            animator.DefineTransition("Dance", "DanceLaser", false, "Idle");
            animator.DefineTransition("Idle", "Walk", true, Audio.GuardStepState);
            animator.DefineTransition(Audio.GuardStepState, "Walk", false, "Idle");
            animator.Play("Idle");
        }

        static T Rotator<T>(GameObject go, Transform part, float min, float max, float baseAngle) where T : TargetRotationGuard {
            var rotator = go.AddComponent<T>();
            rotator.rotatingPart = part;
            rotator.angleConstraint = new MinMax { min = min, max = max };
            rotator.baseAngle = baseAngle;
            return rotator;
        }

        static MovementSettingsGuard Settings(float brakeDistance, float closeBrakeDistance, float angularSpeedStationary) {
            return new MovementSettingsGuard {
                brakeDistance = brakeDistance,
                closeBrakeDistance = closeBrakeDistance,
                angularSpeedStationary = angularSpeedStationary
            };
        }

        static void LightVolume(string name, Transform neck, Transform root, Transform head, VolumetricLightCollider.DetectionType type, Vector3 center, Vector3 size) {
            GameObject go = Make.Object(name, neck);
            go.layer = Robots.SensorLayer;
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = center;
            box.size = size;
            var volume = go.AddComponent<VolumetricLightCollider>();
            volume.detectionType = type;
            volume.blockingMask = 1 << Ninjas.WallLayer;
            volume.root = root;
            volume.raycastStart = head;
        }

        /// The light's spot on the floor, kept 3 ahead of the head.
        static void Spotlight(GameObject go, Transform head) {
            GameObject sprite = Make.Object("SpotlightSprite", go.transform);
            var renderer = sprite.AddComponent<SpriteRenderer>();
            renderer.sprite = Make.Sprite("GuardSpotlight");
            var spotlight = Make.Add<SpotlightGuard>("Spotlight", go.transform);
            spotlight.spriteRenderer = renderer;
            spotlight.spriteTransform = sprite.transform;
            spotlight.headReference = head;
            spotlight.floorOffset = 0.05f;
            spotlight.forwardOffset = 3f;
        }
        #endregion

        #region Pooled effects
        /// The effects' prefabs, kept off in the scene as prefabs are, each with its component off as
        /// a free item is; the pool copies one whenever all of a type are in use.
        internal static void Pool(Level level) {
            GameObject prefabs = Make.Object("GuardEffectPrefabs");
            prefabs.SetActive(false);
            Transform parent = prefabs.transform;

            var question = Effect<QuestionMark>("QuestionMark", parent);
            question.markRenderer = question.gameObject.AddComponent<SpriteRenderer>();

            var crosshair = Effect<CrosshairGuard>("CrosshairGuard", parent);
            crosshair.crosshairRenderer = crosshair.gameObject.AddComponent<MeshRenderer>();
            crosshair.legacyAnimation = crosshair.gameObject.AddComponent<Animation>();
            crosshair.legacyAnimation.playAutomatically = false;
            crosshair.legacyAnimation.clip = new AnimationClip { name = "CrosshairGuard", length = ShotLength };

            var spark = Effect<SparkEffect>("SparkEffect", parent);
            spark.lineRenderer = spark.gameObject.AddComponent<LineRenderer>();

            var heart = Effect<Heart>("Heart", parent);
            heart.hearts = Make.Particles(heart.gameObject, 1.5f);

            // The laser's core: its line, and the thin box between its ends that kills a ninja it
            // touches.
            GameObject coreObject = Make.Object("LaserCoreGuardEffect", parent);
            coreObject.AddComponent<LineRenderer>();
            GameObject coreCollider = Make.Object("Core", coreObject.transform);
            var coreBox = coreCollider.AddComponent<BoxCollider>();
            coreBox.isTrigger = true;
            coreBox.size = new Vector3(0.15f, 0.15f, 1f);
            coreBox.enabled = false;
            coreCollider.AddComponent<KillNinjaOnTouch>().killType = KillType.Guardbot;
            var core = Make.Disabled(coreObject.AddComponent<LaserCoreGuardEffect>());
            core.baseCollider = coreBox;
            core.colliderTransform = coreCollider.transform;

            // The blast where the laser lands.
            var blast = Effect<LaserExplosion>("LaserExplosion", parent);
            blast.particles = Make.Particles(blast.gameObject, 0.8f);
            GameObject blastCollider = Make.Object("Blast", blast.transform);
            var sphere = blastCollider.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 0f;
            sphere.enabled = false;
            var explosion = Make.Disabled(blastCollider.AddComponent<ExplosionCollider>());
            explosion.size = 0.8f;
            explosion.growTime = 0.2f;
            explosion.killType = KillType.Guardbot;
            blast.explosionCollider = explosion;

            ObjectPoolItem[] items = { question, crosshair, spark, heart, core, blast };
            // The laser's scorch mark, unless another area already pools stains.
            if (Array.Find(level.effectsPool.prefabs, p => p is Stain) == null) {
                var stain = Effect<Stain>("Stain", parent);
                var clips = stain.gameObject.AddComponent<Animation>();
                clips.playAutomatically = false;
                clips.clip = new AnimationClip { name = "Stain", length = 2f };
                clips.AddClip(clips.clip, clips.clip.name);
                stain.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("Stain");
                Array.Resize(ref items, items.Length + 1);
                items[items.Length - 1] = stain;
            }
            Make.AddPrefabs(level.effectsPool, items);
        }

        /// How an enemy fades in and out with the pooled puffs: renderers and body switched 0.3 s in.
        internal static void Visual(GameObject go, Transform particlePosition, Collider body) {
            var visual = go.AddComponent<VisualEnemy>();
            visual.particlePosition = particlePosition;
            visual.hideRendererAfterSeconds = 0.3f;
            visual.showRendererAfterSeconds = 0.3f;
            visual.baseCollider = body;
            visual.hideMeshRenderers = true;
            visual.alterColliderState = true;
        }

        static T Effect<T>(string name, Transform parent) where T : ObjectPoolItem {
            return Make.Disabled(Make.Object(name, parent).AddComponent<T>());
        }

        #endregion

        static AnimationCurve Curve(params float[] timesAndValues) {
            var keys = new Keyframe[timesAndValues.Length / 2];
            for (int i = 0; i < keys.Length; i++) keys[i] = new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1]);
            return new AnimationCurve(keys);
        }
    }
}
