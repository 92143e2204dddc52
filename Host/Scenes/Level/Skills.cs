// The turquoise and yellow ninjas' skills and what they act on. Turquoise (1) throws shurikens:
// an aim line from its chest that snaps onto the nearest Aimable within 10 m and 30 degrees of its
// facing, a crosshair at the line's end and the shuriken itself, both pooled. Yellow (2) pacifies:
// a pulse of 3 m around it that hits every receiver it reaches (PacifyTrigger's debug colour is
// yellow). Two shrub-like targets stand ahead of the spawn tube, TargetNear 2.5 m and TargetFar 6 m
// out, each an Aimable and an IMissileReceiver; the pulse from the spawn spot reaches the near one
// only. Ghost mode (InvicibleMinion) and stop time (StopTimeMinion) are given to turquoise and
// yellow as well, after their main skill, so the action button (which takes the first ISkill) keeps
// the shuriken and the pulse, except in the levels whose table asks for ghost mode or stop time.
// The aim and throw animations only exist as legacy clip lengths; the body's Animator has no throw
// state, so a throw ends on the frame after it starts, as ShurikenNinja ends it once no throw plays.
using UnityEngine;

namespace Host {
    public static class Skills {
        public const float AimRange = 10f;
        public const float PacifyRadius = 3f;
        public static readonly Vector3 NearTarget = LevelCore.SpawnPosition + new Vector3(0f, 0f, 2.5f);
        public static readonly Vector3 FarTarget = LevelCore.SpawnPosition + new Vector3(0f, 0f, 6f);

        public static void Build(Level level) {
            Make.Object("AimManager", null, Vector3.zero, typeof(AimManager)).GetComponent<AimManager>().maxRange = AimRange;
            Prefabs(level);
            Target(level, "TargetNear", NearTarget);
            Target(level, "TargetFar", FarTarget);
        }

        #region Pooled crosshair and shuriken
        static void Prefabs(Level level) {
            GameObject prefabs = Make.Object("SkillPrefabs");
            prefabs.SetActive(false);

            GameObject crosshair = Make.Object("CrosshairAimShuriken", prefabs.transform);
            crosshair.AddComponent<SpriteRenderer>().enabled = false;
            var clips = crosshair.AddComponent<Animation>();
            clips.playAutomatically = false;
            var aim = crosshair.AddComponent<CrosshairAimShuriken>();
            aim.idleCrosshair = Make.AddClip(clips, "IdleCrosshair", 1f, WrapMode.Loop);
            aim.lockedCrosshair = Make.AddClip(clips, "LockedCrosshair", 0.5f, WrapMode.Once);
            aim.enabled = false;

            GameObject star = Make.Object("Shuriken", prefabs.transform);
            star.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("Shuriken");
            var shuriken = star.AddComponent<Shuriken>();
            shuriken.speed = 20f;
            shuriken.maxDistance = 12f;
            shuriken.hitMask = ~(1 << Ninjas.PlayerLayer | 1 << Ninjas.MinionLayer);
            shuriken.enabled = false;

            Make.AddPrefabs(level.effectsPool, aim, shuriken);
        }
        #endregion

        #region Targets
        /// A shrub-like receiver: off until hit; a hit plays its rustle once, rings and sounds. Its
        /// Aimable lets the aim line lock onto it.
        static void Target(Level level, string name, Vector3 position) {
            GameObject go = Make.Object(name, level.root, position);
            var body = go.AddComponent<SphereCollider>();
            body.radius = 0.5f;
            body.isTrigger = true;
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = Make.AddClip(clips, "Rustle" + name, 1f, WrapMode.Once);
            var shrub = go.AddComponent<Shrub>();
            shrub.animationLegacy = clips;
            shrub.audioSource = Make.Source(Make.Object("Sound", go.transform), Make.Clip(name, 1f));
            shrub.noisePosition = Make.Object("NoisePosition", go.transform).transform;
            shrub.noiseSize = 2f;
            shrub.enabled = false;
            go.AddComponent<Aimable>();
        }
        #endregion

        #region Ninja parts
        /// The skill parts of a ninja, for the ninja builder to call with the ninja and its id once
        /// its markers, movement and identity are on it: turquoise (1) gets the shuriken and ghost
        /// mode, yellow (2) the pacify pulse and stop time. The action button takes the first: the
        /// shuriken and the pulse, but ghost mode where the level's table says "ghost" and stop time
        /// where it says "stoptime".
        public static void AddNinjaSkills(Level level, GameObject ninja, int id) {
            if (id == 1) {
                if (level.Holds("ghost")) Ghost(ninja);
                ShurikenSkill(ninja);
                if (!level.Holds("ghost")) Ghost(ninja);
            }
            if (id == 2) {
                if (level.Holds("stoptime")) StopTime(ninja);
                PacifySkill(ninja);
                if (!level.Holds("stoptime")) StopTime(ninja);
            }
        }

        /// Charging slows time to 0.3 over 0.2 s and limits the walk to 30 percent; the throw cools
        /// down for 0.5 s.
        static void ShurikenSkill(GameObject ninja) {
            GameObject aimGo = Make.Object("AimShuriken", ninja.transform, new Vector3(0f, 0.8f, 0f));
            var line = aimGo.AddComponent<LineRenderer>();
            line.sharedMaterial = Make.Material("AimLine");
            line.enabled = false;
            var clips = aimGo.AddComponent<Animation>();
            clips.playAutomatically = false;
            var aim = aimGo.AddComponent<AimShuriken>();
            aim.idleAimShuriken = Make.AddClip(clips, "IdleAimShuriken", 1f, WrapMode.Loop);
            aim.lockedAimShuriken = Make.AddClip(clips, "LockedAimShuriken", 0.5f, WrapMode.Once);
            aim.maxAimLength = AimRange;
            aim.maxAngleToTarget = 30f;
            aim.rayCastMask = 1 << Ninjas.WallLayer;
            aim.snapSpeed = 40f;
            aim.xTiling = 1f;
            aim.curvature = new MinMax { min = 0f, max = 1f };
            aim.animationSpeed = 1f;
            aim.enabled = false;

            var skill = ninja.AddComponent<ShurikenNinja>();
            skill.enabled = false;
            skill.timeScale = 0.3f;
            skill.fadeInTime = 0.2f;
            skill.overrideRotationProperties = new RotationPropertiesNinja { rotationType = RotationType.Towards, angularSpeed = 360f };
            skill.normalizedSpeedLimit = 0.3f;
            skill.startShuriken = Make.Object("StartShuriken", ninja.transform, new Vector3(0f, 0.8f, 0.4f)).transform;
            skill.coolDownTime = 0.5f;
        }

        /// The pulse reaches PacifyRadius around the ninja and cools down for 1 s; its trigger
        /// sphere carries a kinematic body so the receivers' triggers meet it.
        static void PacifySkill(GameObject ninja) {
            GameObject triggerGo = Make.Object("PacifyTrigger", ninja.transform, new Vector3(0f, 0.8f, 0f));
            var sphere = triggerGo.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = PacifyRadius;
            sphere.enabled = false;
            triggerGo.AddComponent<Rigidbody>().isKinematic = true;
            var trigger = triggerGo.AddComponent<PacifyTrigger>();
            trigger.rayCastTransform = triggerGo.transform;
            trigger.hitMask = 1 << Ninjas.WallLayer;
            trigger.enabled = false;

            var skill = ninja.AddComponent<PacifyNinja>();
            skill.enabled = false;
            skill.pacifyParticles = Make.Object("PacifyParticles", ninja.transform).AddComponent<ParticleSystem>();
            skill.cooldownTime = 1f;
            skill.pacifyTrigger = trigger;
            // The animator starts PacifyState at -1, idle, as the controller's default does.
            ninja.GetComponentInChildren<Animator>().SetInteger(AnimatorHash.PacifyState, -1);
        }

        /// Undetectable and silent for 3 s, even while moving; cools down for 1 s.
        static void Ghost(GameObject ninja) {
            var ghost = ninja.AddComponent<InvicibleMinion>();
            ghost.enabled = false;
            ghost.parSystem = Make.Object("GhostParticles", ninja.transform).AddComponent<ParticleSystem>();
            ghost.duration = 3f;
            ghost.coolDownTime = 1f;
        }

        /// Guards and the environment at a tenth of their speed, the ninjas untouched, for 3 real
        /// seconds; each fades in 0.2 s. Cools down for 1 s.
        static void StopTime(GameObject ninja) {
            var stop = ninja.AddComponent<StopTimeMinion>();
            stop.enabled = false;
            stop.id = 2;
            stop.duration = 3f;
            stop.coolDownTime = 1f;
            stop.environmentTime = new StopTimeMinion.TimeScaleModifier { timeScale = 0.1f, fadeTime = 0.2f };
            stop.guardTime = new StopTimeMinion.TimeScaleModifier { timeScale = 0.1f, fadeTime = 0.2f };
            stop.minionTime = new StopTimeMinion.TimeScaleModifier { timeScale = 1f, fadeTime = 0.2f };
        }
        #endregion
    }
}
