// The level's core, built first: the managers (gameplay, level, time, effects pool, world audio, the
// data and the global camera settings, which live on from the first scene that makes them), the
// camera rig, the floor with the pathfinder's grid, the spawn tube that drops the ninjas, the goal tube that takes them, the
// focus points, the level settings, and the HUD with the in-level menu button, the tips, the zoom
// stopper, the end-of-level panel and the reward popup. Art is absent: the spawn tube's animator is
// given its states here, and small stand-ins below do what the tubes' clips would (move the spawn
// handles, raise the goal tube's animation events).
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class LevelCore {
        public static readonly Vector3 SpawnPosition = new Vector3(0f, 0f, -8f);
        public static readonly Vector3 GoalPosition = new Vector3(0f, 0f, 12f);

        /// Where the spawn tube sets each ninja down, around its base.
        static readonly Vector3[] SpawnSpots = { new Vector3(0f, 0f, 1.5f), new Vector3(-1.3f, 0f, 0.5f), new Vector3(1.3f, 0f, 0.5f) };
        /// Where the ninjas stand inside the goal tube, around its middle.
        static readonly Vector3[] GoalSpots = { new Vector3(0f, 0f, 0.6f), new Vector3(-0.55f, 0f, -0.3f), new Vector3(0.55f, 0f, -0.3f) };

        public static void Build(Level level) {
            Make.Object("DataManager", null, Vector3.zero, typeof(DataManager), typeof(DontDestroyOnLoad));
            Make.Object("GlobalSettings", null, Vector3.zero, typeof(GlobalSettings), typeof(DontDestroyOnLoad));
            Managers(level);
            CameraRig(level);
            Floor(level);
            SpawnTube(level);
            GoalTube(level);
            Focus(level);
            Settings(level);
            Hud(level);
        }

        #region Managers
        static void Managers(Level level) {
            Make.Object("GameplayManager", null, Vector3.zero, typeof(GameplayManager), typeof(LevelManager), typeof(TimeManager), typeof(ResetTimescale), typeof(EnvironmentTime));

            var pool = Make.Add<EffectsPool>("EffectsPool");
            pool.basePosition = new Vector3(0f, -50f, 0f);
            // The puffs an enemy shows and hides in, which a ninja's landing shows too.
            GameObject puffs = Make.Object("PuffPrefabs");
            puffs.SetActive(false);
            var hide = Make.Disabled(Make.Object("HideEnemyEffect", puffs.transform).AddComponent<HideEnemyEffect>());
            hide.particles = Make.Particles(hide.gameObject, 0.6f);
            var show = Make.Disabled(Make.Object("ShowEnemyEffect", puffs.transform).AddComponent<ShowEnemyEffect>());
            show.particles = Make.Particles(show.gameObject, 0.6f);
            Make.AddPrefabs(pool, hide, show);
            level.effectsPool = pool;

            GameObject go = Make.Object("WorldAudio");
            var audio = go.AddComponent<WorldAudioManager>();
            audio.darkFallNinjaSource = Make.Source(Make.Object("DarkFallNinja", go.transform));
            audio.pickupNinjaSource = Make.Source(Make.Object("PickupNinja", go.transform));
            audio.traverseGoalTubeSource = Make.Source(Make.Object("TraverseGoalTube", go.transform));
            audio.impactSource = Make.Source(Make.Object("Impact", go.transform));
            audio.electricityImpact = Make.Clip("ElectricityImpact", 0.5f);
            audio.pingImpact = Make.Clip("PingImpact", 0.5f);
            audio.darkFallNinja = Make.Clip("DarkFallNinja", 1.5f);
            audio.pickupNinja = Make.Clip("PickupNinja", 0.4f);
            audio.traverseGoalTube = Make.Clip("TraverseGoalTube", 0.8f);
        }
        #endregion

        #region Camera
        /// The main camera, which the level's opening places; the follow camera keeps 12 back
        /// (south) and 14 up from the target.
        static void CameraRig(Level level) {
            GameObject go = level.camera.gameObject;
            go.AddComponent<MainCamera>();
            var follow = go.AddComponent<SmoothFollow>();
            Make.SetSerialized(follow, "distance", 12f);
            Make.SetSerialized(follow, "height", 14f);
            Make.SetSerialized(follow, "angle", 180f);
            follow.enabled = false;
            var zoom = go.AddComponent<ZoomIn>();
            zoom.perspectiveZoomSpeed = 7f;
            zoom.enabled = false;

            Camera skyline = Make.Add<Camera>("SkylineCamera");
            skyline.depth = -1f;
            skyline.gameObject.AddComponent<SkylineCamera>();
        }
        #endregion

        #region Ground and tubes
        /// The floor, 30 by 40 around (0, 2), with a 3 by 3 gap at the fall area (x 10.5 to 13.5, z
        /// 14.5 to 17.5) that a ninja walking over drops through; and the pathfinder's grid over it,
        /// in half-metre cells, that the walls and the solids on the default layer block.
        static void Floor(Level level) {
            var grid = Make.Add<AstarPath>("Pathfinder");
            grid.center = new Vector3(0f, 0f, 2f);
            grid.width = 60;
            grid.depth = 80;
            grid.nodeSize = 0.5f;
            grid.mask = 1 << 0 | 1 << Ninjas.WallLayer;

            GameObject go = Make.Object("Floor", level.root, new Vector3(0f, -0.5f, 2f));
            FloorPart(go, new Vector3(-2.25f, 0f, 0f), new Vector3(25.5f, 1f, 40f));
            FloorPart(go, new Vector3(12.75f, 0f, -3.75f), new Vector3(4.5f, 1f, 32.5f));
            FloorPart(go, new Vector3(12.75f, 0f, 17.75f), new Vector3(4.5f, 1f, 4.5f));
            FloorPart(go, new Vector3(14.25f, 0f, 14f), new Vector3(1.5f, 1f, 3f));
            level.floor = go.transform;
        }

        static void FloorPart(GameObject floor, Vector3 center, Vector3 size) {
            var box = floor.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
        }

        /// The spawn tube: off until the gameplay manager turns it on after the intro shot. Its
        /// animator goes to SpawnCheckpoint when Enabled is set (2 s here); at points of it the clip's
        /// events show each ninja with its jump and end the jump, and its curves carry each handle
        /// from inside the tube down to the ninja's spot. Its base collider, a step the group walks over
        /// as it forms up, is off while it spawns.
        static void SpawnTube(Level level) {
            GameObject go = Make.Object("SpawnTube", level.root, SpawnPosition);
            var animator = go.AddComponent<Animator>();
            animator.DefineState("SpawnCheckpoint", 2f);
            animator.DefineTransition(null, "Enabled", true, "SpawnCheckpoint");
            animator.enabled = false;
            GameObject baseCollider = Make.Object("Base", go.transform, new Vector3(0f, 0.1f, 0f));
            baseCollider.AddComponent<BoxCollider>().size = new Vector3(2f, 0.2f, 2f);

            var handles = new Transform[3];
            for (int id = 0; id < 3; id++) handles[id] = Make.Object("HandleNinja" + id, go.transform, new Vector3(0f, 3f, 0f)).transform;
            var start = go.AddComponent<StartLevel>();
            start.handleNinja0 = handles[0];
            start.handleNinja1 = handles[1];
            start.handleNinja2 = handles[2];
            start.enabled = false;

            ClipEvents events = ClipEvents.On(animator);
            for (int id = 0; id < 3; id++) {
                int ninja = id;
                events.At("SpawnCheckpoint", 0.1f + 0.2f * id, () => start.ShowNinja(ninja));
                events.At("SpawnCheckpoint", 0.3f + 0.2f * id, () => start.DisableJumpAnimation(ninja));
            }
            var curves = go.AddComponent<SpawnCurves>();
            curves.animator = animator;
            curves.handles = handles;
            curves.spots = SpawnSpots;
            level.spawnTube = go.transform;
        }

        /// The goal tube: it idles up high; when the gameplay manager turns EndLevel on, it comes
        /// down over the ninjas on their spots (its clip holds at the end, as the asset's wrap mode
        /// does), its events play the traverse sound and hide each ninja, and it goes up again. The
        /// trigger at its base counts the ninjas that walk in.
        static void GoalTube(Level level) {
            GameObject go = Make.Object("GoalTube", level.root, GoalPosition);
            var clips = go.AddComponent<Animation>();
            var comeDown = new AnimationClip { name = "ComeDownGoalTube", length = 1.5f, wrapMode = WrapMode.ClampForever };
            var goUp = new AnimationClip { name = "GoUpGoalTube", length = 1f };
            var idle = new AnimationClip { name = "IdleGoalTube", length = 2f, wrapMode = WrapMode.Loop };
            foreach (AnimationClip clip in new[] { comeDown, goUp, idle }) clips.AddClip(clip, clip.name);
            clips.clip = idle;

            Transform baseTransform = Make.Object("Base", go.transform).transform;
            var spots = new Transform[3];
            for (int id = 0; id < 3; id++) spots[id] = Make.Object("HandleNinja" + id, go.transform, GoalSpots[id]).transform;

            GameObject trigger = Make.Object("Trigger", go.transform, new Vector3(0f, 1f, 0f));
            var box = trigger.AddComponent<BoxCollider>();
            box.size = new Vector3(3f, 2f, 3f);
            box.isTrigger = true;
            trigger.AddComponent<EndLevelTrigger>();

            var end = go.AddComponent<EndLevel>();
            end.baseTransform = baseTransform;
            end.handleNinja0 = spots[0];
            end.handleNinja1 = spots[1];
            end.handleNinja2 = spots[2];
            end.comeDownGoalTube = comeDown;
            end.goUpGoalTube = goUp;
            end.idleGoalTube = idle;
            end.enabled = false;

            var events = go.AddComponent<GoalTubeEvents>();
            events.clips = clips;
            events.clipName = comeDown.name;
            events.endLevel = end;
            level.goalTube = go.transform;
        }

        /// The points the camera frames at the level's start and end, for either projection.
        static void Focus(Level level) {
            Vector3 middle = (SpawnPosition + GoalPosition) / 2f;
            Make.Object("FocusBeginLevel", level.root, middle, typeof(FocusBeginLevel));
            Make.Object("FocusBeginLevelPerspective", level.root, middle, typeof(FocusBeginLevelPerspective));
            Make.Object("FocusEndLevel", level.root, GoalPosition, typeof(FocusEndLevel));
            Make.Object("FocusEndLevelPerspective", level.root, GoalPosition, typeof(FocusEndLevelPerspective));
        }
        #endregion

        #region Settings
        /// The level's settings: the follow camera's placement (12 back, 14 up, from the south) and
        /// the intro's overview, the end and goal shots over the goal tube, the begin and end events
        /// (the whole level, unless the table says "skipintro", "showgoal" or "levelandgoal"; at the
        /// end the whole level, or a screenshot where it says "screenshot") and the intro zoom.
        static void Settings(Level level) {
            var settings = Make.Object("LevelSettings", level.root).AddComponent<LevelSettings>();
            settings.onLevelBeginAction = level.Holds("skipintro") ? OnLevelBeginEvent.Skip
                : level.Holds("showgoal") ? OnLevelBeginEvent.ShowGoal
                : level.Holds("levelandgoal") ? OnLevelBeginEvent.ShowLevelAndGoal
                : OnLevelBeginEvent.ShowLevel;
            settings.onLevelCompleteAction = level.Holds("screenshot") ? OnLevelCompleteEvent.TakeScreenshot : OnLevelCompleteEvent.ShowLevel;
            settings.zoomAction = ZoomAction.ZoomIn;
            settings.zoomSpeed = 7f;
            settings.cameraViewType = CameraType.Perspective;
            settings.originalSettings = StillCamera(60f, 12f, 14f, 180f);
            settings.showLevelSettingsStart = StillCamera(60f, 30f, 30f, 180f);
            settings.playerSettings = StillCamera(60f, 12f, 14f, 180f);
            settings.showLevelSettingsFinished = MovingCamera(60f, 16f, 18f, 180f);
            settings.showGoalSettings = MovingCamera(60f, 16f, 18f, 180f);
            settings.screenShotSettings = MovingCamera(60f, 30f, 30f, 180f);
        }

        /// A still camera placement for the perspective camera: field of view, distance, height, angle.
        static StaticCameraSettings StillCamera(float fieldOfView, float distance, float height, float angle) {
            var settings = new StaticCameraSettings();
            Make.SetSerialized(settings, "fieldOfView", fieldOfView);
            Make.SetSerialized(settings, "perspectiveDistance", distance);
            Make.SetSerialized(settings, "perspectiveHeight", height);
            Make.SetSerialized(settings, "perspectiveAngle", angle);
            return settings;
        }

        /// A camera move's placement for the perspective camera, at its own angle.
        static MoveCameraSettings MovingCamera(float fieldOfView, float distance, float height, float angle) {
            var settings = new MoveCameraSettings();
            Make.SetSerialized(settings, "fieldOfView", fieldOfView);
            Make.SetSerialized(settings, "perspectiveDistance", distance);
            Make.SetSerialized(settings, "perspectiveHeight", height);
            Make.SetSerialized(settings, "perspectiveAngle", angle);
            Make.SetSerialized(settings, "perspectiveAngleMode", CameraAngleMode.Override);
            return settings;
        }
        #endregion

        #region HUD
        static void Hud(Level level) {
            if (level.hud == null) level.hud = Make.Canvas("HUD");
            Transform hud = level.hud.transform;

            // The menu button in the corner goes back to the menu after its short real-time wait.
            GameObject menu = Make.UI("MenuButton", hud, new Vector2(-880f, 460f), new Vector2(100f, 100f), typeof(Image), typeof(Animator));
            menu.AddComponent<LoadMenuOnClick>().delay = 0.13f;

            // The level's tips: it sets none, and going back to the menu clears it.
            var tips = Make.Object("Tips", hud).AddComponent<TipManager>();
            tips.tips = new Tip[0];
            tips.tipText = Make.Text("Tip", tips.transform, new Vector2(0f, -300f));
            tips.tipImage = Make.UI("TipImage", tips.transform, new Vector2(0f, -150f), new Vector2(200f, 200f), typeof(Image)).GetComponent<Image>();
            tips.tipText.enabled = false;
            tips.tipImage.enabled = false;

            GameObject stopper = Make.UI("ZoomStopper", hud, new Vector2(0f, -450f), new Vector2(300f, 60f), typeof(Image));
            var stopperClips = stopper.AddComponent<Animation>();
            stopperClips.playAutomatically = false;
            stopperClips.clip = new AnimationClip { name = "ShowZoomStopper", length = 1f };
            stopper.AddComponent<ZoomStopper>();

            EndPanel(hud);
            Reward();
        }

        /// The end-of-level panel: scaled down to nothing and taking no input until the gameplay
        /// manager turns it on; then it scales in, writes the best and current times and takes
        /// input: Next loads the next level, Menu goes back to the menu.
        static void EndPanel(Transform hud) {
            GameObject go = Make.UI("EndLevelPanel", hud, Vector2.zero, new Vector2(800f, 600f), typeof(Image));
            go.transform.localScale = Vector3.zero;
            var group = go.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            group.interactable = false;
            group.blocksRaycasts = false;
            go.AddComponent<ScalePanel>().scaleTime = 0.25f;
            var panel = go.AddComponent<InGameEndLevelControlLEGACY>();
            panel.bestTimeText = Make.Text("BestTime", go.transform, new Vector2(0f, 150f));
            panel.currentTimeText = Make.Text("CurrentTime", go.transform, new Vector2(0f, 50f));
            panel.textCounterTime = 1f;
            panel.star0 = Star("Star0", go.transform, -150f);
            panel.star1 = Star("Star1", go.transform, 0f);
            panel.star2 = Star("Star2", go.transform, 150f);
            panel.enabled = false;
            Make.Button("Next", go.transform, new Vector2(150f, -200f), () => Singleton<GameplayManager>.Instance.LoadNextLevel());
            Make.UI("Menu", go.transform, new Vector2(-150f, -200f), new Vector2(160f, 80f), typeof(Image)).AddComponent<LoadMenuOnClick>().delay = 0.13f;
        }

        static GameObject Star(string name, Transform parent, float x) {
            GameObject go = Make.UI(name, parent, new Vector2(x, -60f), new Vector2(100f, 100f), typeof(Image));
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = "ShowStar", length = 0.5f };
            clips.enabled = false;
            return go;
        }

        /// The reward popup, a canvas of its own drawn only while its clip plays.
        static void Reward() {
            Canvas canvas = Make.Canvas("Reward");
            canvas.sortingOrder = 5;
            canvas.enabled = false;
            canvas.GetComponent<CanvasScaler>().enabled = false;
            var clips = canvas.gameObject.AddComponent<Animation>();
            clips.playAutomatically = false;
            clips.clip = new AnimationClip { name = "ShowReward", length = 1.5f };
            Make.Text("NewBestTime", canvas.transform, Vector2.zero);
            canvas.gameObject.AddComponent<RewardElementUI>().enabled = false;
        }
        #endregion


        /// Stands in for the spawn clip's curves: while the tube's animator plays SpawnCheckpoint,
        /// each handle drops from inside the tube to its ninja's spot, one after the other.
        sealed class SpawnCurves : MonoBehaviour {
            public Animator animator;
            public Transform[] handles;
            public Vector3[] spots;
            Vector3 inside;

            void Awake() {
                inside = handles[0].localPosition;
            }

            void LateUpdate() {
                if (!animator.isActiveAndEnabled || animator.CurrentStateName() != "SpawnCheckpoint") return;
                float t = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
                for (int id = 0; id < handles.Length; id++) {
                    float drop = Mathf.Clamp01((t - 0.1f - 0.2f * id) / 0.3f);
                    handles[id].localPosition = Vector3.Lerp(inside, spots[id], drop);
                }
            }
        }

        /// Stands in for the goal tube's animation events: as the descent clip passes each point,
        /// the tube's own event methods run for each ninja (the traverse sound, then hiding it).
        sealed class GoalTubeEvents : MonoBehaviour {
            public Animation clips;
            public string clipName;
            public EndLevel endLevel;
            float lastTime;

            void LateUpdate() {
                AnimationState state = clips[clipName];
                float t = state.enabled ? state.normalizedTime : 0f;
                for (int id = 0; id < 3; id++) {
                    Raise(t, 0.3f + 0.15f * id, "PlaySound", id);
                    Raise(t, 0.5f + 0.15f * id, "HideNinja", id);
                }
                lastTime = t;
            }

            void Raise(float t, float at, string method, int id) {
                if (lastTime < at && t >= at) {
                    endLevel.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(endLevel, new object[] { id });
                }
            }
        }
    }
}
