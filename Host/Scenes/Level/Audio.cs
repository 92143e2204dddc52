// The level's audio: the interface cues (UIAudioManager), the music (MusicManager playing the
// level's main, ambient and atmosphere clips from the per-scene table, with the normal and damped
// snapshots on the mixer), AudioManager, AmbientAudioManager with the ambient sources, the
// announcements, a lantern whose swing keeps time with its hum, and two music fade triggers on the
// ninjas' way. The character sounds (footsteps, alerts, servos) are added by the ninja, guard and
// robot builders through AddNinjaSounds, AddGuardSounds and AddRobotSounds. Clips are silent
// placeholders of set lengths.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

namespace Host {
    public static class Audio {
        static StringClips[] musicClips;
        static AudioClip gameCompletedMenuClip;

        /// One StringClips entry per scene name ("Menu", then "Level1".."LevelN"), made once like the
        /// project's clip assets and shared by every scene's MusicManager. The menu has no atmosphere.
        public static StringClips[] MusicClips() {
            if (musicClips != null) return musicClips;
            var clips = new List<StringClips> {
                new StringClips { sceneName = Scenes.Menu, main = Make.Clip("MenuMain", 120f), ambient = Make.Clip("MenuAmbient", 60f) }
            };
            for (int i = 1; i <= LevelScene.Count; i++) {
                string scene = LevelScene.Name(i);
                clips.Add(new StringClips { sceneName = scene, main = Make.Clip(scene + "Main", 120f), ambient = Make.Clip(scene + "Ambient", 60f), atmosphere = Make.Clip(scene + "Atmosphere", 90f) });
            }
            musicClips = clips.ToArray();
            return musicClips;
        }

        /// The menu clip after the game is completed.
        public static AudioClip GameCompletedMenuClip() {
            if (gameCompletedMenuClip == null) gameCompletedMenuClip = Make.Clip("GameCompletedMenu", 120f);
            return gameCompletedMenuClip;
        }

        public static void Build(Level level) {
            Make.Object("AudioManager", null, Vector3.zero, typeof(AudioManager));
            UIAudio();
            AudioMixer mixer = Mixer();
            Music(mixer);
            Make.Object("AmbientAudio", null, Vector3.zero, typeof(AmbientAudioManager));
            Lantern(level);
            Announcements();
            FadeTriggers(level);
        }

        /// The interface and ninja cues (UIAudioManager) on their three sources, the same in every
        /// scene. MusicManager plays and stops the time-warp cue as it wakes, so a scene with a
        /// MusicManager holds this too.
        public static void UIAudio() {
            GameObject go = Make.Object("UIAudio");
            var audio = go.AddComponent<UIAudioManager>();
            audio.interfaceSource = Make.Source(Make.Object("Interface", go.transform));
            audio.ninjaSource = Make.Source(Make.Object("Ninja", go.transform));
            audio.timeWarpSource = Make.Source(Make.Object("TimeWarp", go.transform));
            audio.userInterfaceButton = Make.Clip("UserInterfaceButton", 0.2f);
            audio.userInterfaceSelect = Make.Clip("UserInterfaceSelect", 0.2f);
            audio.levelButton = Make.Clip("LevelButton", 0.3f);
            audio.openWindow = Make.Clip("OpenWindow", 0.3f);
            audio.closeWindow = Make.Clip("CloseWindow", 0.3f);
            audio.selectContainer = Make.Clip("SelectContainer", 0.2f);
            audio.actionButtonDown = Make.Clip("ActionButtonDown", 0.2f);
            audio.lockAim = Make.Clip("LockAim", 0.2f);
            audio.loseAim = Make.Clip("LoseAim", 0.2f);
            audio.timeWarp = Make.Clip("TimeWarp", 2f);
            audio.leaveNinjaBehind = Make.Clip("LeaveNinjaBehind", 0.4f);
            for (int id = 0; id < 3; id++) {
                audio.headButton[id] = Make.Clip("HeadButton" + id, 0.2f);
                audio.headButtonUp[id] = Make.Clip("HeadButtonUp" + id, 0.2f);
                audio.skillNinja[id] = Make.Clip("SkillNinja" + id, 0.5f);
                audio.deathNinja[id] = Make.Clip("DeathNinja" + id, 1f);
                audio.fallNinja[id] = Make.Clip("FallNinja" + id, 1f);
            }
        }

        #region Music
        static AudioMixer Mixer() {
            var mixer = new AudioMixer { name = "Master" };
            Make.Object("Mixer").AddComponent<MixerOutput>().mixer = mixer;
            return mixer;
        }

        /// The level's MusicManager (one-file music): its sources start empty, and the level's clips
        /// it assigns as the level starts fade in; the damped snapshot is the slow-time mix.
        static void Music(AudioMixer mixer) {
            GameObject go = Make.Object("Music");
            SmartAudioSource main = Music<SmartAudioSource>("Main", go.transform, 1f);
            SmartAudioSource ambient = Music<AmbientAudioSource>("Ambient", go.transform, 0.8f);
            SmartAudioSource atmosphere = Music<SmartAudioSource>("Atmosphere", go.transform, 0.6f);
            main.fadeInSpeed = 0.5f;
            ambient.fadeOutSpeed = 0.4f;
            var music = go.AddComponent<MusicManager>();
            music.isDebugable = true;
            music.musicType = MusicType.OneFile;
            music.mainMusic = main;
            music.ambientMusic = ambient;
            music.atmosphereMusic = atmosphere;
            music.normalSnapshot = new AudioMixerSnapshot { name = "Normal", audioMixer = mixer };
            music.dampedSnapshot = new AudioMixerSnapshot { name = "Damped", audioMixer = mixer };
            music.fadeDownTime = 0.5f;
            music.fadeUpTime = 0.5f;
            music.gameCompletedMenuClip = GameCompletedMenuClip();
            music.musicClips = MusicClips();
        }

        static T Music<T>(string name, Transform parent, float volume) where T : SmartAudioSource {
            GameObject go = Make.Object(name, parent);
            AudioSource source = Make.Source(go);
            source.loop = true;
            source.volume = volume;
            return go.AddComponent<T>();
        }

        /// The music fade triggers across the ninjas' way from the spawn tube to the goal tube, clear
        /// of the guards' routes: the first fades the ambience out, the second fades in the level's
        /// finale as the main music. Only the current ninja sets them off.
        static void FadeTriggers(Level level) {
            var fadeOut = Trigger("FadeOutAmbient", level.root, new Vector3(0f, 1f, 0f)).AddComponent<FadeOutMusicTrigger>();
            fadeOut.musicTrack = MusicTrack.Ambient;
            fadeOut.enableOnlyOnce = true;
            var fadeIn = Trigger("FadeInFinale", level.root, new Vector3(0f, 1f, 6f)).AddComponent<FadeInMusicTrigger>();
            fadeIn.musicClip = Make.Clip(LevelScene.Name(level.index) + "Finale", 60f);
            fadeIn.enableOnlyOnce = true;
        }

        static GameObject Trigger(string name, Transform parent, Vector3 position) {
            GameObject go = Make.Object(name, parent, position);
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(4f, 2f, 1f);
            box.isTrigger = true;
            return go;
        }
        #endregion

        #region Ambience
        /// A swinging lantern: its legacy clip is pulled back to its hum's playback time.
        static void Lantern(Level level) {
            GameObject go = Make.Object("Lantern", level.root, new Vector3(3f, 2f, 4f));
            var swing = go.AddComponent<Animation>();
            swing.playAutomatically = false;
            var clip = new AnimationClip { name = "Swing", length = 6.578f, wrapMode = WrapMode.Loop };
            swing.AddClip(clip, clip.name);
            swing.clip = clip;
            GameObject hum = Make.Object("Hum", go.transform);
            Make.Source(hum, Make.Clip("LanternHum", 6.578f)).loop = true;
            var sync = go.AddComponent<SyncAnimationWithSound>();
            sync.audioSource = hum.AddComponent<AmbientAudioSource>();
            sync.legacyAnimations = new[] { swing };
            sync.clipName = clip.name;
        }

        /// The announcements, one at a time with a random real-time gap of 8 to 15 seconds.
        public static void Announcements() {
            GameObject go = Make.Object("Announcements");
            var announcements = go.AddComponent<AnnouncementsManager>();
            announcements.announcements = new AudioSource[3];
            for (int i = 0; i < 3; i++) {
                string name = "Announcement" + (i + 1);
                announcements.announcements[i] = Make.Source(Make.Object(name, go.transform), Make.Clip(name, 4f));
            }
            announcements.minDelay = 8f;
            announcements.maxDelay = 15f;
            announcements.delay = new MinMax { min = 8f, max = 15f };
        }
        #endregion

        #region Character sounds
        /// A ninja's sounds, called by the ninja builder once the ninja's animator (on the ninja or
        /// a child) is in place: AudioMinion's footstep sources and NoiseMinion on the ninja, the id
        /// the music triggers check (AmbientID), and on the animator FootstepEventNinja, which allows
        /// a step at two points of each run or sneak cycle, the stride states it watches (entered as
        /// the ninja's speed goes) and AnimationFunctionsMinion for the animation events when the
        /// animator is on a child.
        public static void AddNinjaSounds(GameObject ninja, int id) {
            Transform tf = ninja.transform;
            var audio = ninja.AddComponent<AudioMinion>();
            audio.walkFootstep = Source(tf, "WalkFootstep", Make.Clip("NinjaWalkStep", 0.3f));
            audio.runFootstep = Source(tf, "RunFootstep", Make.Clip("NinjaRunStep", 0.25f));
            audio.ambientRunning = Source(tf, "AmbientRunning", Make.Clip("NinjaRunning", 2f));
            audio.ambientRunning.loop = true;
            audio.footstepMinVol = 0.4f;
            audio.footsteoMaxVol = 1f;
            audio.footstepMinPitch = 0.85f;
            audio.footstepMaxPitch = 1.15f;
            ninja.AddComponent<AmbientID>().id = id;
            var noise = ninja.AddComponent<NoiseMinion>();

            Animator animator = ninja.GetComponentInChildren<Animator>(true);
            var steps = animator.gameObject.AddComponent<FootstepEventNinja>();
            steps.noiseMinion = noise;
            steps.playEventAt = new[] { 0.25f, 0.75f };
            steps.animatorStates = new[] { RunState, SneakState };
            animator.DefineState(RunState, 0.5f, true);
            animator.DefineState(SneakState, 0.8f, true);
            animator.DefineState(RestState, 1f, true);
            animator.gameObject.AddComponent<BodyStrides>().runSpeed = noise.runSpeed;
            if (animator.transform != tf) animator.gameObject.AddComponent<AnimationFunctionsMinion>();
        }

        /// The ninja body's stride states: a run cycle (two steps in 0.5 s) and a sneak cycle (two
        /// steps in 0.8 s), and standing.
        public const string RunState = "RunBodyMinion";
        public const string SneakState = "SneakBodyMinion";
        public const string RestState = "IdleBodyMinion";

        /// Stands in for the ninja body controller's locomotion, which follows the ninja's speed
        /// (the game sets no parameter for it): the body runs at or above the run speed, sneaks
        /// below it and stands at rest; a state outside the locomotion (a vat, a fall-in) is left
        /// to its own transitions.
        sealed class BodyStrides : MonoBehaviour {
            public float runSpeed;
            Animator animator;
            IMoveAgent agent;

            void Awake() {
                animator = GetComponent<Animator>();
                agent = GetComponentInParent<IMoveAgent>();
            }

            void LateUpdate() {
                string current = animator.CurrentStateName();
                if (current != "" && current != RunState && current != SneakState && current != RestState) return;
                string state = !agent.IsMoving() ? RestState : agent.NormalizedSpeed >= runSpeed ? RunState : SneakState;
                if (current != state) animator.Play(state);
            }
        }

        /// A guard's sounds, called by the guard builder once its animator is in place: AudioGuard
        /// on an "Audio" child (steps, question and alert, found target, lost target, alarm and
        /// laser charge), FootstepEventGuard on the animator stepping twice per walk cycle, and
        /// AnimationFunctionsGuard there when the animator is on a child.
        public static void AddGuardSounds(GameObject guard) {
            GameObject go = Make.Object("Audio", guard.transform);
            var audio = go.AddComponent<AudioGuard>();
            audio.walkSounds = Steps(go.transform, "GuardStep", 3);
            audio.question = Source(go.transform, "Question", Make.Clip("GuardQuestion", 0.8f));
            audio.questionBounce = Source(go.transform, "QuestionBounce", Make.Clip("GuardQuestionBounce", 1f));
            audio.targetFound = Source(go.transform, "TargetFound", Make.Clip("GuardTargetFound", 1f));
            audio.targetLost = Source(go.transform, "TargetLost", Make.Clip("GuardTargetLost", 1f));
            audio.alarm = Smart(go.transform, "Alarm", Make.Clip("GuardAlarm", 3f));
            audio.charge = Smart(go.transform, "Charge", Make.Clip("GuardLaserCharge", 2f));

            Animator animator = guard.GetComponentInChildren<Animator>(true);
            var steps = animator.gameObject.AddComponent<FootstepEventGuard>();
            steps.audioGuard = audio;
            steps.playEventAt = new[] { 0.25f, 0.75f };
            steps.animatorState = GuardStepState;
            if (animator.transform != guard.transform) animator.gameObject.AddComponent<AnimationFunctionsGuard>();
        }

        /// The guard animator's walking state.
        public const string GuardStepState = "WalkGuard";

        /// A robot's (or bomb's) sounds, called by its builder once its animator is in place:
        /// AudioRobot on an "Audio" child (steps, servos, charge, stun, beep, notice and scan),
        /// FootstepEventRobot on the animator stepping twice per walk cycle, and
        /// AnimationFunctionsRobot there when the animator is on a child.
        public static void AddRobotSounds(GameObject robot) {
            GameObject go = Make.Object("Audio", robot.transform);
            Transform tf = go.transform;
            var audio = go.AddComponent<AudioRobot>();
            audio.footstep = Source(tf, "Footstep", Make.Clip("RobotStep", 0.3f));
            audio.footstepContinous = Smart(tf, "FootstepContinuous", Make.Clip("RobotTread", 2f));
            audio.servo = Source(tf, "Servo", Make.Clip("RobotServo", 0.6f));
            audio.scanServo = Source(tf, "ScanServo", Make.Clip("RobotScanServo", 0.6f));
            audio.charge = Source(tf, "Charge", Make.Clip("RobotCharge", 1.5f));
            audio.onStun = Source(tf, "OnStun", Make.Clip("RobotOnStun", 1f));
            audio.offStun = Source(tf, "OffStun", Make.Clip("RobotOffStun", 1f));
            audio.beep = Source(tf, "Beep", Make.Clip("RobotBeep", 0.2f));
            audio.noticeHuh = Source(tf, "NoticeHuh", Make.Clip("RobotHuh", 0.8f));
            audio.noticeScanStep = Source(tf, "NoticeScanStep", Make.Clip("RobotScanStep", 0.3f));
            audio.noticeScanContinuous = Smart(tf, "NoticeScanContinuous", Make.Clip("RobotScan", 2f));
            audio.servos = Steps(tf, "RobotServoClick", 2);
            audio.ambients = Steps(tf, "RobotAmbient", 2);

            Animator animator = robot.GetComponentInChildren<Animator>(true);
            var steps = animator.gameObject.AddComponent<FootstepEventRobot>();
            steps.audioRobot = audio;
            steps.playEventAt = new[] { 0.25f, 0.75f };
            steps.animatorState = RobotStepState;
            if (animator.transform != robot.transform) animator.gameObject.AddComponent<AnimationFunctionsRobot>();
        }

        /// The robot animator's walking state.
        public const string RobotStepState = "Walk";

        static AudioSource Source(Transform parent, string name, AudioClip clip) {
            return Make.Source(Make.Object(name, parent), clip);
        }

        static SmartAudioSource Smart(Transform parent, string name, AudioClip clip) {
            GameObject go = Make.Object(name, parent);
            Make.Source(go, clip).loop = true;
            return go.AddComponent<SmartAudioSource>();
        }

        /// A set of alternative sources played at random, each at a pitch between 0.9 and 1.1.
        static SfxCollection Steps(Transform parent, string name, int count) {
            var steps = new SfxCollection {
                sounds = new AudioSource[count],
                pitch = new RandomizePitch { randomizePitch = true, minPitch = 0.9f, maxPitch = 1.1f },
                randomizeOrder = true
            };
            for (int i = 0; i < count; i++) {
                steps.sounds[i] = Source(parent, name + (i + 1), Make.Clip(name + (i + 1), 0.3f));
            }
            return steps;
        }
        #endregion

        /// Stands in for listening to the mix: shows the snapshot the mixer was last moved to, and
        /// the snapshots it went through, frame by frame.
        internal sealed class MixerOutput : MonoBehaviour {
            public AudioMixer mixer;
            public string snapshot;
            public List<string> heard = new List<string>();

            void LateUpdate() {
                AudioMixerSnapshot current = mixer.CurrentSnapshot;
                snapshot = current == null ? "" : current.name;
                if (heard.Count == 0 || heard[heard.Count - 1] != snapshot) heard.Add(snapshot);
            }
        }
    }
}
