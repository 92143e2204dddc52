// The level's noise makers: the pooled noise rings (NoiseLampEffect for things that ring, and
// NoiseMinionEffect for a running ninja's steps, which every level needs), and, where the table says
// "noise", a gong struck from its north or south side (the hit plays that side's clip and the gong's
// sound, and a pacify pulse's ring sends the guards inside it to the gong's walk positions) and a
// shrub that rustles and rings when hit, and, within the guards' reach: a sign (Marquis) whose hit
// clip rings and sounds and sends the guards to its walk positions, a lamp of each kind (a
// likeable SingleNoiseMaker that rings when hit, a loveable ContinuousNoiseMaker that rings every
// 2 s while its sound plays, for which a guard dances, and a NoiseMaker that rings as a ninja
// touches it), an InvisibleNoiseEffect (off: nothing in the game sets it off) and the
// EventThrower; a shuriken can be aimed at each (Aimable). The rings' animators are given their
// states here in place of the controllers: a ring plays MakingNoise (or NoiseMinion) while it
// grows, then rests; the sign's and the lamp's hit clips raise their noise where the art would.
using UnityEngine;

namespace Host {
    public static class Noise {
        public static readonly Vector3 GongPosition = new Vector3(-10f, 0f, 2f);
        public static readonly Vector3 ShrubPosition = new Vector3(-6f, 0f, 8f);
        public static readonly Vector3 MarquisPosition = new Vector3(-13f, 0f, 4f);
        public static readonly Vector3 SingleNoiseMakerPosition = new Vector3(-4f, 0f, 4f);
        public static readonly Vector3 ContinuousNoiseMakerPosition = new Vector3(10.5f, 0f, 5.5f);
        public static readonly Vector3 NoiseMakerPosition = new Vector3(-10f, 0f, 11f);
        /// A NoiseMaker's layer, which meets only the ninjas' minion colliders.
        const int NoiseMakerLayer = 17;

        /// How far a gong's ring reaches (the ring's scale; its collider grows to radius 1).
        public const float GongNoiseSize = 8f;
        public const float ShrubNoiseSize = 4f;

        public static void Build(Level level) {
            Rings(level);
            if (!level.Holds("noise")) return;
            Gong(level);
            Shrub(level);
            Marquis(level);
            SingleMaker(level);
            ContinuousMaker(level);
            TouchMaker(level);
            InvisibleNoise(level);
            Make.Object("EventThrower", null, Vector3.zero, typeof(EventThrower));
        }

        #region Pooled rings
        /// The rings' prefabs, kept off in the scene as prefabs are; the pool copies one when all its
        /// rings are in use.
        static void Rings(Level level) {
            GameObject prefabs = Make.Object("NoisePrefabs");
            prefabs.SetActive(false);

            GameObject lamp = Ring("NoiseLampEffect", prefabs.transform);
            var lampAnimator = lamp.GetComponent<Animator>();
            lampAnimator.DefineState("IdleNoise", 1f, true);
            lampAnimator.DefineState("MakingNoise", 1.5f);
            lampAnimator.DefineTransition(null, "Enabled", true, "MakingNoise");
            lampAnimator.DefineTransition("MakingNoise", "Enabled", false, "IdleNoise");
            var lampEffect = lamp.AddComponent<NoiseLampEffect>();
            lampEffect.colliderGrowTime = 1f;
            lampEffect.colliderMaxRadius = 1f;
            lampEffect.enabled = false;

            GameObject minion = Ring("NoiseMinionEffect", prefabs.transform);
            var minionAnimator = minion.GetComponent<Animator>();
            minionAnimator.DefineState("IdleNoiseMinion", 1f, true);
            minionAnimator.DefineState("NoiseMinion", 1f);
            minionAnimator.DefineTransition(null, "Enabled", true, "NoiseMinion");
            minionAnimator.DefineTransition("NoiseMinion", "Enabled", false, "IdleNoiseMinion");
            var minionEffect = minion.AddComponent<NoiseMinionEffect>();
            minionEffect.colliderGrowTime = 0.5f;
            minionEffect.colliderMaxRadius = 1f;
            minionEffect.enabled = false;

            Make.AddPrefabs(level.effectsPool, lampEffect, minionEffect);
        }

        /// A ring: its flat renderer, its animator, and a growing trigger sphere. It has no body of its
        /// own: the guards' bodies meet it, and the level's other triggers (a stepper's plate) do not.
        static GameObject Ring(string name, Transform parent) {
            GameObject go = Make.Object(name, parent);
            go.AddComponent<MeshRenderer>().sharedMaterial = Make.Material(name);
            go.AddComponent<Animator>();
            var sphere = go.AddComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.radius = 0f;
            return go;
        }
        #endregion

        #region Gong and shrub
        /// The gong: its sound, the point its ring starts from, and three spots around it that the
        /// guards it calls walk to, one each; a fourth guard goes to the ring's point. Its north and
        /// south sides are the triggers a shuriken or a pacify pulse hits.
        static void Gong(Level level) {
            GameObject go = Make.Object("Gong", level.root, GongPosition);
            var gong = go.AddComponent<Gong>();
            gong.audioSource = Make.Source(Make.Object("GongSound", go.transform), Make.Clip("Gong", 3f));
            gong.noisePosition = Make.Object("NoisePosition", go.transform).transform;
            gong.noiseSize = GongNoiseSize;
            gong.walkPositions = new[] {
                Make.Object("WalkPosition0", go.transform, new Vector3(1.5f, 0f, -1.5f)).transform,
                Make.Object("WalkPosition1", go.transform, new Vector3(-1.5f, 0f, -1.5f)).transform,
                Make.Object("WalkPosition2", go.transform, new Vector3(0f, 0f, 2f)).transform,
            };
            var body = Make.Object("Body", go.transform, new Vector3(0f, 1f, 0f)).AddComponent<BoxCollider>();
            body.size = new Vector3(1.5f, 2f, 0.3f);

            TriggerSide<NorthTriggerGong>("NorthTriggerGong", go.transform, 0.5f, gong, "NorthHitGong");
            TriggerSide<SouthTriggerGong>("SouthTriggerGong", go.transform, -0.5f, gong, "SouthHitGong");
        }

        static T TriggerSide<T>(string name, Transform gong, float z, Gong target, string hitClip) where T : TriggerGong {
            GameObject go = Make.Object(name, gong, new Vector3(0f, 1f, z));
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(1.5f, 2f, 0.6f);
            box.isTrigger = true;
            var clips = go.AddComponent<Animation>();
            var idle = new AnimationClip { name = "IdleGong", length = 1f, wrapMode = WrapMode.Loop };
            var hit = new AnimationClip { name = hitClip, length = 1f };
            clips.AddClip(idle, idle.name);
            clips.AddClip(hit, hit.name);
            clips.clip = idle;
            var side = go.AddComponent<T>();
            side.legacyAnimation = clips;
            side.idleAnim = idle;
            side.hitAnim = hit;
            side.gong = target;
            go.AddComponent<Aimable>();
            return side;
        }

        /// The shrub: off until hit; a hit plays its rustle once, rings and sounds.
        static void Shrub(Level level) {
            GameObject go = Make.Object("Shrub", level.root, ShrubPosition);
            var body = go.AddComponent<SphereCollider>();
            body.radius = 1f;
            body.isTrigger = true;
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = "RustleShrub", length = 1f };
            clips.AddClip(clips.clip, clips.clip.name);
            var shrub = go.AddComponent<Shrub>();
            shrub.animationLegacy = clips;
            shrub.audioSource = Make.Source(Make.Object("ShrubSound", go.transform), Make.Clip("Shrub", 1f));
            shrub.noisePosition = Make.Object("NoisePosition", go.transform).transform;
            shrub.noiseSize = ShrubNoiseSize;
            shrub.enabled = false;
            go.AddComponent<Aimable>();
        }
        #endregion

        #region Signs and lamps
        static Transform Spot(GameObject go, string name, Vector3 local) {
            return Make.Object(name, go.transform, local).transform;
        }

        static SphereCollider Body(GameObject go) {
            var body = go.AddComponent<SphereCollider>();
            body.center = new Vector3(0f, 1f, 0f);
            body.radius = 0.6f;
            body.isTrigger = true;
            return body;
        }

        /// The sign: a hit enters its HitMarquis state, whose clip rings and sounds; two walk
        /// positions for the guards it calls.
        static void Marquis(Level level) {
            GameObject go = Make.Object("Marquis", level.root, MarquisPosition);
            Body(go);
            var animator = go.AddComponent<Animator>();
            animator.DefineState("IdleMarquis", 1f, true);
            animator.DefineState("HitMarquis", 1f, false, "IdleMarquis");
            animator.DefineEntry("IdleMarquis");
            animator.DefineTransition("IdleMarquis", "Enabled", true, "HitMarquis");
            var marquis = go.AddComponent<Marquis>();
            marquis.audioSource = Make.Source(Make.Object("MarquisSound", go.transform), Make.Clip("Marquis", 1.5f));
            marquis.noisePosition = Spot(go, "NoisePosition", Vector3.zero);
            marquis.noiseSize = 7f;
            marquis.walkPositions = new[] { Spot(go, "WalkPosition0", new Vector3(1.5f, 0f, 0f)), Spot(go, "WalkPosition1", new Vector3(1f, 0f, -1.5f)) };
            ClipEvents.On(animator).At("HitMarquis", 0.2f, marquis.MakeVisualNoise).At("HitMarquis", 0.2f, marquis.MakeAudioNoise);
            go.AddComponent<Aimable>();
        }

        /// A likeable lamp: a hit plays its clip, which rings and sounds; a guard it calls turns to it.
        static void SingleMaker(Level level) {
            GameObject go = Make.Object("SingleNoiseMaker", level.root, SingleNoiseMakerPosition);
            Body(go);
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = Make.AddClip(clips, "HitSingleNoiseMaker", 1f);
            var maker = go.AddComponent<SingleNoiseMaker>();
            maker.animationLegacy = clips;
            maker.audioSource = Make.Source(Make.Object("Sound", go.transform), Make.Clip("SingleNoiseMaker", 1f));
            maker.noisePosition = Spot(go, "NoisePosition", Vector3.zero);
            maker.noiseSize = 6f;
            maker.walkPositions = new[] { Spot(go, "WalkPosition0", new Vector3(-1.5f, 0f, 0f)), Spot(go, "WalkPosition1", new Vector3(-1f, 0f, -1.5f)) };
            maker.attractToClosestPosition = true;
            maker.isLikeable = true;
            ClipEvents.On(clips).At("HitSingleNoiseMaker", 0.2f, maker.MakeVisualNoise).At("HitSingleNoiseMaker", 0.2f, maker.MakeAudioNoise);
            go.AddComponent<Aimable>();
        }

        /// A loveable lamp, off until hit: while its 10 s sound plays it rings every 2 s, and a guard
        /// it calls dances for it until the sound ends.
        static void ContinuousMaker(Level level) {
            GameObject go = Make.Object("ContinuousNoiseMaker", level.root, ContinuousNoiseMakerPosition);
            Body(go);
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            AnimationClip idle = Make.AddClip(clips, "IdleNoiseMaker", 1f, WrapMode.Loop);
            AnimationClip hit = Make.AddClip(clips, "HitNoiseMaker", 1f, WrapMode.Loop);
            clips.clip = idle;
            var maker = Make.Disabled(go.AddComponent<ContinuousNoiseMaker>());
            maker.idleNoiseMaker = idle;
            maker.hitNoiseMaker = hit;
            maker.crossfadeLength = 0.2f;
            maker.audioSource = Make.Source(Make.Object("Sound", go.transform), Make.Clip("ContinuousNoiseMaker", 10f));
            maker.noisePosition = Spot(go, "NoisePosition", Vector3.zero);
            maker.noiseSize = 5f;
            maker.timeBetweenNoises = 2f;
            maker.walkPositions = new[] { Spot(go, "WalkPosition0", new Vector3(-1.5f, 0f, -1f)), Spot(go, "WalkPosition1", new Vector3(-1.5f, 0f, 1f)) };
            maker.attractToClosestPosition = true;
            maker.isLoveable = true;
            go.AddComponent<Aimable>();
        }

        /// A lamp that rings as a ninja touches it; its layer meets only the ninjas' minion colliders.
        static void TouchMaker(Level level) {
            for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(NoiseMakerLayer, layer, layer != Ninjas.MinionLayer);
            GameObject go = Make.Object("NoiseMaker", level.root, NoiseMakerPosition);
            go.layer = NoiseMakerLayer;
            Body(go);
            var maker = go.AddComponent<NoiseMaker>();
            maker.noisePosition = Spot(go, "NoisePosition", Vector3.zero);
            maker.noiseSize = 5f;
            maker.audioSource = Make.Source(Make.Object("Sound", go.transform), Make.Clip("NoiseMaker", 1f));
            go.AddComponent<Aimable>();
        }

        /// The invisible noise, off with its sphere as nothing in the game sets it off; switched on,
        /// its sphere grows to radius 1 in 0.5 s and sends the guards it meets there.
        static void InvisibleNoise(Level level) {
            GameObject go = Make.Object("InvisibleNoiseEffect", level.root, new Vector3(-6f, 0f, 5f));
            var effect = go.AddComponent<InvisibleNoiseEffect>();
            var sphere = go.GetComponent<SphereCollider>();
            sphere.isTrigger = true;
            sphere.enabled = false;
            effect.noiseSize = 4f;
            effect.colliderGrowTime = 0.5f;
            effect.colliderMaxRadius = 1f;
            effect.enabled = false;
        }
        #endregion
    }
}
