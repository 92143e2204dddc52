// The level's robot and bombs, where the table says "robots": the RobotManager with a robot walking
// east and west between the lookout and the goal (WaypointRobot markers with waits), a weak bomb rolling back and forth
// south of the goal, across the way the ninjas take from the spawn tube (north of the first
// checkpoint, where they respawn), and a strong bomb on a short
// beat beside its lane, near enough for a weak bomb's blast to set it off. Their route markers are
// WaypointWeakBomb and WaypointStrongBomb, from which the WeakBombManager and the StrongBombManager
// make each bomb from its prefab, give it its route and switch it on as the level starts, as
// RobotManager does the robot. A bomb carries control, the agent that rolls it, patrol, detection,
// explosion (its blast collider on a child), respawn, the fade its manager shows it with, and its
// sounds. Art is absent: the body is a blank mesh.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Host {
    public static class Robots {
        /// The bombs' layer.
        public const int EnemyLayer = 11;
        /// The layer of the sensors: a robot's sight and touch triggers, a guard's light volumes.
        public const int SensorLayer = 13;

        public static readonly Vector3[] WeakRoute = { new Vector3(-6f, 0f, -1.5f), new Vector3(6f, 0f, -1.5f) };
        public static readonly Vector3[] StrongRoute = { new Vector3(2f, 0f, -3.5f), new Vector3(2f, 0f, -3f) };

        /// The robot walks east and west between the lookout and the goal tube, clear of both
        /// triggers (it is identified like a ninja, so the ones that ask the leader's ID would take it
        /// for one), waiting at each end.
        public static readonly Vector3[] RobotRoute = { new Vector3(-4f, 0f, 9.5f), new Vector3(4f, 0f, 9.5f) };
        /// The big robot walks east and west along the level's south edge, far from the ninjas' way.
        public static readonly Vector3[] BigRobotRoute = { new Vector3(-12f, 0f, -16f), new Vector3(-4f, 0f, -16f) };
        public const float RobotWait = 1f;
        /// How long a stunned robot stays in its cocoon.
        public const float StunTime = 3f;

        /// How far a blast reaches, and how long a bomb stays blown up before it rebuilds.
        public const float BlastSize = 3f;
        public const float RespawnTime = 3f;

        public static void Build(Level level) {
            if (!level.Holds("robots")) return;

            // The blast leaves the steppers it stood on; the level holds the DoorManager that keeps
            // them only where it has doors.
            if (Object.FindObjectOfType<DoorManager>() == null) Make.Object("DoorManager", null, Vector3.zero, typeof(DoorManager));

            Pool(level);
            SensorsMeetOnlyNinjas();
            RobotManager(level);
            BigRobotManager(level);

            Transform routes = Make.Object("BombRoutes", level.root).transform;
            Route<WaypointWeakBomb>(routes, 0, WeakRoute);
            Route<WaypointStrongBomb>(routes, 0, StrongRoute);
            GameObject prefabs = Make.Object("BombPrefabs");
            prefabs.SetActive(false);
            BombManager(Make.Add<WeakBombManager>("WeakBombManager"), Bomb("WeakBomb", prefabs.transform, KillType.WeakBomb, false));
            BombManager(Make.Add<StrongBombManager>("StrongBombManager"), Bomb("StrongBomb", prefabs.transform, KillType.StrongBomb, true));
        }

        /// The project's collision matrix: the sensors (a robot's sight and touch, a guard's light)
        /// meet only the ninjas.
        public static void SensorsMeetOnlyNinjas() {
            for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(SensorLayer, layer, layer != Ninjas.MinionLayer);
        }

        /// A route's markers: waypoint 0, the spawnpoint, first, each facing the next; the robot
        /// waits at each, the bombs roll on.
        static void Route<T>(Transform parent, int enemyID, Vector3[] points) where T : WaypointEnemy {
            for (int i = 0; i < points.Length; i++) {
                GameObject go = Make.Object(typeof(T).Name + enemyID + "_" + i, parent, points[i]);
                var waypoint = go.AddComponent<T>();
                waypoint.enemyID = enemyID;
                waypoint.waypointID = i;
                waypoint.waitForSeconds = typeof(T) == typeof(WaypointRobot) ? RobotWait : 0f;
                go.transform.rotation = Quaternion.LookRotation(points[(i + 1) % points.Length] - points[i]);
            }
        }

        #region Robot
        /// The RobotManager with the level's robot as its pool, which gives it its route from the
        /// WaypointRobot markers and switches it on as the level starts, as GuardManager does guards.
        static void RobotManager(Level level) {
            GameObject prefabs = Make.Object("RobotPrefabs");
            GameObject prefab = Robot("Robot", prefabs.transform, Vector3.zero).gameObject;
            prefabs.SetActive(false);

            var manager = Make.Add<RobotManager>("RobotManager");
            manager.enemyPrefab = prefab;
            manager.initialEnemyCount = 1;
            manager.restPosition = new Vector3(0f, -20f, 0f);
            Make.SetSerialized(manager, "enemiesAll", new List<GameObject> { Robot("Robot", manager.transform, RobotRoute[0]).gameObject });
            Route<WaypointRobot>(Make.Object("RobotRoute", level.root).transform, 0, RobotRoute);
        }

        /// The BigRobotManager with the big robot as its prefab, a robot half as big again and slower,
        /// which the manager makes and routes from its WaypointBigRobot markers, with the level's
        /// big-robot avoidance and priority.
        static void BigRobotManager(Level level) {
            GameObject prefabs = Make.Object("BigRobotPrefabs");
            ControlRobot big = Robot("BigRobot", prefabs.transform, Vector3.zero);
            big.transform.localScale = Vector3.one * 1.5f;
            big.GetComponent<PatrolRobot>().movementSettings = new MovementSettingsEnemy { moveSpeeds = new[] { 1f }, timeBetweenSpeedSwitches = 1f };
            prefabs.SetActive(false);

            var manager = Make.Add<BigRobotManager>("BigRobotManager");
            manager.enemyPrefab = big.gameObject;
            manager.initialEnemyCount = 1;
            manager.restPosition = new Vector3(0f, -20f, 0f);
            Route<WaypointBigRobot>(Make.Object("BigRobotRoute", level.root).transform, 0, BigRobotRoute);
        }

        /// A robot: its walker and patrol, feet and head that turn to the way and sweep, the three
        /// lasers and the planes between them that it scans with, the sight trigger ahead of its head
        /// and the touch trigger around it, spot and shoot, notice, the cocoon it stuns into, and its
        /// sounds. Art is absent: the animator is given the cocoon states here (Cocooning while its bool
        /// is set, OffCocoon on the way out, back to Idle).
        internal static ControlRobot Robot(string name, Transform parent, Vector3 position) {
            GameObject go = Make.Object(name, parent, position);
            go.tag = "enemy";
            go.layer = EnemyLayer;

            var agent = go.AddComponent<NavMeshAgent>();
            agent.speed = 1.5f;
            agent.stoppingDistance = 0.1f;
            go.AddComponent<Rigidbody>().isKinematic = true;
            var body = go.AddComponent<BoxCollider>();
            body.center = new Vector3(0f, 1f, 0f);
            body.size = new Vector3(1f, 2f, 1f);

            GameObject model = Make.Object("Model", go.transform);
            var modelRenderer = model.AddComponent<MeshRenderer>();
            modelRenderer.sharedMaterial = Make.Material("Robot");
            Animator animator = model.AddComponent<Animator>();
            States(animator);
            var feet = Make.Object("Feet", go.transform).AddComponent<PathologicalGames.SmoothLookAtConstraint>();
            feet.enabled = false;
            var head = Make.Object("Head", go.transform, new Vector3(0f, 1.6f, 0f)).AddComponent<PathologicalGames.SmoothLookAtConstraint>();
            head.enabled = false;
            Transform headTf = head.transform;
            var aim = Make.Object("Aim", headTf).AddComponent<PathologicalGames.LookAtConstraint>();
            aim.enabled = false;
            var euler = aim.gameObject.AddComponent<PathologicalGames.ConstrainLocalEulerBase>();
            euler.enabled = false;
            Transform elementPosition = Make.Object("ElementPosition", go.transform, new Vector3(0f, 2.6f, 0f)).transform;
            var muzzle = Make.Object("Muzzle", headTf, new Vector3(0f, 0f, 0.4f)).AddComponent<ParticleSystem>();
            muzzle.playOnAwake = false;

            var control = Make.Disabled(go.AddComponent<ControlRobot>());
            Make.Disabled(go.AddComponent<NavMeshAgentRobot>());
            var patrol = Make.Disabled(go.AddComponent<PatrolRobot>());
            patrol.movementSettings = new MovementSettingsEnemy { moveSpeeds = new[] { 1.5f }, timeBetweenSpeedSwitches = 1f };
            var feetLook = Make.Disabled(go.AddComponent<LookAtWaypointsFeetRobot>());
            feetLook.feet = feet;
            feetLook.speed = 6f;
            var headLook = Make.Disabled(go.AddComponent<LookAtWaypointsHeadRobot>());
            headLook.feet = feet.transform;
            headLook.head = head;
            headLook.speed = 3f;
            headLook.forceFlipSide = true;
            headLook.updateFrequencyRange = new MinMax { min = 1f, max = 2f };
            // Each retarget plays one of the robot's two servo clicks, and the clicks never repeat the
            // last one nor cut one still playing: the first retarget waits its interval like the rest.
            headLook.frameSkip = new FrameSkip { updateFrequency = 1f };
            headLook.targetLength = -5f;
            headLook.targetOffset = new MinMax { min = 1f, max = 3f };

            var visual = Make.Disabled(go.AddComponent<LaserVisualRobot>());
            visual.animator = animator;
            visual.head = head;
            visual.laser0 = PointLaser(headTf, 0, new Vector3(-0.2f, 0f, 0.3f), -15f);
            visual.laser1 = PointLaser(headTf, 1, new Vector3(0f, 0f, 0.3f), 0f);
            visual.laser2 = PointLaser(headTf, 2, new Vector3(0.2f, 0f, 0.3f), 15f);
            visual.laser0to1 = PlaneLaser(headTf, visual.laser0.start, 0);
            visual.laser1to2 = PlaneLaser(headTf, visual.laser1.start, 1);
            visual.laser2to0 = PlaneLaser(headTf, visual.laser2.start, 2);
            visual.rayCastStart = headTf;
            visual.renderers = new MeshRenderer[] { modelRenderer };
            visual.lookAtSpeed = 8f;
            visual.fadeAlphaSpeed = 2f;
            visual.hideAtTimeToShoot = 0.1f;
            visual.rayCastMask = 1 << Ninjas.WallLayer;
            visual.startBaseColor = new Color(1f, 0.2f, 0.2f, 0.6f);
            visual.endBaseColor = new Color(1f, 0.2f, 0.2f, 0.2f);

            var weapon = Make.Disabled(go.AddComponent<LaserWeaponRobot>());
            weapon.animator = animator;
            weapon.range = 6f;
            weapon.duration = 0.4f;
            weapon.blockingMask = 1 << Ninjas.WallLayer;
            weapon.screenParticleSystem = muzzle;

            var detection = Make.Disabled(go.AddComponent<DetectionRobot>());
            detection.obstacleMask = 1 << Ninjas.WallLayer;
            detection.rayCastStart = headTf;

            var spot = Make.Disabled(go.AddComponent<SpotRobot>());
            spot.headAnimator = animator;
            spot.elementPosition = elementPosition;
            spot.lookAtConstraint = aim;
            spot.constrainLocalEuler = euler;
            spot.finalLaserColor = Color.white;
            spot.timeUntilShoot = 1.5f;
            spot.standingModifier = 1f;
            spot.movingModifier = 1.5f;
            spot.touchModifier = 3f;
            spot.shots = 1;
            spot.pitch = new MinMax { min = 1f, max = 1.5f };

            var notice = Make.Disabled(go.AddComponent<NoticeRobot>());
            notice.elementPosition = elementPosition;
            notice.head = head;
            notice.color = Color.yellow;
            notice.beepCount = 2;
            notice.timeBetweenBeeps = 0.3f;
            notice.timeBetweenDegrees = 0.2f;
            notice.revolutions = 1;
            notice.degreesPerSequence = 45;

            var cocoon = Make.Disabled(go.AddComponent<CocoonRobot>());
            cocoon.animator = animator;
            cocoon.aimable = Make.Disabled(go.AddComponent<Aimable>());
            cocoon.duration = StunTime;
            cocoon.cocoonParticles = Make.Particles(Make.Object("CocoonParticles", go.transform), 1f);

            // The sight ahead of the head, turning with it, and the touch all round the robot.
            GameObject sight = Make.Object("Sight", headTf);
            sight.layer = SensorLayer;
            var sightBox = sight.AddComponent<BoxCollider>();
            sightBox.isTrigger = true;
            sightBox.center = new Vector3(0f, -0.6f, 3f);
            sightBox.size = new Vector3(3f, 2f, 6f);
            Make.Disabled(sight.AddComponent<TriggerLaserRobot>()).detectionRobot = detection;
            GameObject touch = Make.Object("Touch", go.transform);
            touch.layer = SensorLayer;
            var touchSphere = touch.AddComponent<SphereCollider>();
            touchSphere.isTrigger = true;
            touchSphere.radius = 1f;
            touch.AddComponent<TriggerProximityRobot>().detectionRobot = detection;

            Guards.Visual(go, elementPosition, body);

            Audio.AddRobotSounds(go);
            return control;
        }

        static LaserVisualRobot.PointLaser PointLaser(Transform head, int id, Vector3 position, float yaw) {
            GameObject go = Make.Object("Laser" + id, head, position);
            go.transform.localRotation = Quaternion.Euler(20f, yaw, 0f);
            var line = go.AddComponent<LineRenderer>();
            return new LaserVisualRobot.PointLaser { enabled = true, lineRenderer = line, start = go.transform, id = id };
        }

        static LaserVisualRobot.PlaneLaser PlaneLaser(Transform head, Transform start, int id) {
            GameObject go = Make.Object("Plane" + id, head);
            var line = go.AddComponent<LineRenderer>();
            return new LaserVisualRobot.PlaneLaser { enabled = true, lineRenderer = line, start = start, id = id };
        }

        /// The animator's states in place of the controller: the cocoon is entered while its bool is
        /// set and left through OffCocoon.
        static void States(Animator animator) {
            animator.DefineState("Idle", 1f, true);
            animator.DefineState(Audio.RobotStepState, 1f, true);
            animator.DefineState("Cocooning", 1f, true);
            animator.DefineState("OffCocoon", 0.5f, false, "Idle");
            animator.DefineTransition(null, "IsCocooning", true, "Cocooning");
            animator.DefineTransition("Cocooning", "IsCocooning", false, "OffCocoon");
            animator.Play("Idle");
        }

        /// The pooled effects a robot claims: the exclamation mark over a robot that spotted, and
        /// the blast where its laser lands (the laser's core is the guards').
        static void Pool(Level level) {
            GameObject prefabs = Make.Object("RobotEffectPrefabs");
            prefabs.SetActive(false);
            var mark = Make.Disabled(Make.Object("ExclamationMark", prefabs.transform).AddComponent<ExclamationMark>());
            mark.markRenderer = mark.gameObject.AddComponent<SpriteRenderer>();

            var blast = Make.Disabled(Make.Object("LaserExplosionRobot", prefabs.transform).AddComponent<LaserExplosionRobot>());
            blast.particles = Make.Particles(blast.gameObject, 0.8f);
            GameObject blastCollider = Make.Object("Blast", blast.transform);
            var sphere = blastCollider.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 0f;
            sphere.enabled = false;
            var explosion = Make.Disabled(blastCollider.AddComponent<ExplosionCollider>());
            explosion.size = 0.8f;
            explosion.growTime = 0.2f;
            explosion.killType = KillType.Droid;
            blast.explosionCollider = explosion;

            Make.AddPrefabs(level.effectsPool, mark, blast);
        }
        #endregion

        #region Bomb
        /// A bomb manager with its bomb prefab: one bomb for the one route of its markers.
        static void BombManager<TWaypoint, TManager>(EnemyManager<BaseRoute, TWaypoint, TManager> manager, GameObject prefab) where TWaypoint : WaypointEnemy where TManager : MonoBehaviour {
            manager.enemyPrefab = prefab;
            manager.initialEnemyCount = 1;
            manager.restPosition = new Vector3(0f, -20f, 0f);
        }

        static GameObject Bomb(string name, Transform parent, KillType killType, bool strong) {
            GameObject go = Make.Object(name, parent, Vector3.zero);
            go.tag = "enemy";
            go.layer = EnemyLayer;

            var agent = go.AddComponent<NavMeshAgent>();
            agent.speed = strong ? 1f : 2f;
            agent.stoppingDistance = 0.1f;
            go.AddComponent<Rigidbody>().isKinematic = true;
            var body = go.AddComponent<SphereCollider>();
            body.isTrigger = true;
            body.center = new Vector3(0f, 0.5f, 0f);
            body.radius = 0.6f;

            GameObject model = Make.Object("Model", go.transform);
            model.AddComponent<MeshRenderer>().sharedMaterial = Make.Material(name);
            model.AddComponent<Animator>();
            var look = model.AddComponent<PathologicalGames.LookAtConstraint>();
            look.enabled = false;

            // The blast: a sphere that grows to BlastSize and kills, chains and stuns what it meets.
            GameObject blast = Make.Object("Blast", go.transform);
            var sphere = blast.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 0f;
            sphere.enabled = false;
            var explosionCollider = Make.Disabled(blast.AddComponent<ExplosionCollider>());
            explosionCollider.size = BlastSize;
            explosionCollider.growTime = 0.3f;
            explosionCollider.killType = killType;

            Audio.AddRobotSounds(go);
            AudioBomb audioBomb = Sounds(go.transform);

            var control = Make.Disabled(go.AddComponent<ControlBomb>());
            control.respawnTime = RespawnTime;

            Make.Disabled(go.AddComponent<NavMeshAgentBomb>()).lookAtConstraint = look;
            go.GetComponent<NavMeshAgentBomb>().updateRotation = true;
            var patrol = Make.Disabled(go.AddComponent<PatrolBomb>());
            patrol.movementSettings = new MovementSettingsEnemy { moveSpeeds = strong ? new[] { 1f } : new[] { 2f, 2.5f }, timeBetweenSpeedSwitches = 1f };

            var explosion = Make.Disabled(go.AddComponent<ExplosionBomb>());
            explosion.parSystem = Make.Particles(go, 1f);
            explosion.colliders = new Collider[] { body };

            var detection = Make.Disabled(go.AddComponent<DetectionBomb>());
            detection.killType = killType;
            detection.explodeOnShuriken = !strong;
            // The noise ring of a blast is the noise area's pooled lamp, which this level need not
            // hold.
            detection.visualNoiseOnExplosion = false;
            detection.visualNoiseOnShuriken = false;
            detection.isDebugable = true;
            // The game's log sink names the bomb by its ID, as it does a guard.
            go.AddComponent<DebugGuard>();

            go.AddComponent<RespawnBomb>();
            if (strong) ForceField(go.transform, audioBomb);
            Guards.Visual(go, Make.Object("ElementPosition", go.transform, new Vector3(0f, 1.5f, 0f)).transform, body);
            return go;
        }

        /// A strong bomb's force field around its body, which a shuriken is aimed at and only
        /// ripples: its clip plays on a hit.
        static void ForceField(Transform parent, AudioBomb audioBomb) {
            GameObject go = Make.Object("ForceField", parent);
            var sphere = go.AddComponent<SphereCollider>();
            sphere.center = new Vector3(0f, 0.5f, 0f);
            sphere.radius = 1f;
            sphere.isTrigger = true;
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = "ForceField", length = 0.5f };
            clips.AddClip(clips.clip, clips.clip.name);
            var field = go.AddComponent<MissileTriggerStrongBomb>();
            field.audioBomb = audioBomb;
            go.AddComponent<Aimable>();
        }

        /// The bomb's own sounds beside the robot sounds its agent and patrol play.
        static AudioBomb Sounds(Transform parent) {
            GameObject go = Make.Object("AudioBomb", parent);
            var audio = go.AddComponent<AudioBomb>();
            audio.explosion = Make.Source(Make.Object("Explosion", go.transform), Make.Clip("BombExplosion", 1.5f));
            audio.forceField = Make.Source(Make.Object("ForceField", go.transform), Make.Clip("BombForceField", 0.8f));
            GameObject movement = Make.Object("Movement", go.transform);
            Make.Source(movement, Make.Clip("BombRoll", 2f)).loop = true;
            audio.movement = movement.AddComponent<SmartAudioSource>();
            return audio;
        }
        #endregion
    }
}
