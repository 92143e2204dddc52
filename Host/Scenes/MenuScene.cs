// The Menu scene (build index 0): the splash and title (language prompt, Play or Continue), the menu
// panels with the level select, the settings panel with the save buttons, the erase confirmation,
// the platform buttons, the loading screen and the music. Objects are made in the order Unity would
// wake them: the data, the audio and the music first, as the title reads them when it wakes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Host {
    public static class MenuScene {
        public static void Build() {
            // AnimatorHash fills the animator parameter ids when it wakes, before anything uses them.
            Make.Object("AnimatorHash", null, Vector3.zero, typeof(AnimatorHash));
            Make.Object("DataManager", null, Vector3.zero, typeof(DataManager), typeof(DontDestroyOnLoad));
            Audio.UIAudio();
            Music();
            Make.MainCamera(new Vector3(0f, 1f, -10f), Vector3.zero);
            Make.EventSystem();
            StoreManagers();
            Loading();
            BlockCamera();

            Canvas canvas = Make.Canvas("Canvas");
            var scaler = canvas.gameObject.AddComponent<AdvancedCanvasScaler>();
            scaler.canvasScaler = canvas.GetComponent<CanvasScaler>();
            scaler.screenHeightRange = new MinMax { min = 0.05f, max = 0.15f };
            scaler.referenceHeightRange = new MinMax { min = 720f, max = 1080f };
            canvas.gameObject.AddComponent<CanvasMenuManager>();

            Animator title = Title(canvas.transform);
            MenuCanvas settings = Settings(canvas.transform, title);
            SelectLevelButtonMenu[] levels = Panels(canvas.transform, settings);

            Make.Object("JoystickManager", null, Vector3.zero, typeof(JoystickManager));
            GameObject menu = Make.Object("MenuManager", null, Vector3.zero, typeof(MenuManager), typeof(ResetTimescale));
            menu.GetComponent<MenuManager>().levelButtons = levels;
        }

        /// The stores' managers, each with the game's leaderboard: an Amazon build's GameCircle, and
        /// Game Center.
        public static void StoreManagers() {
            var android = Make.Add<AndroidManager>("AndroidManager");
            android.isAmazonBuild = true;
            android.leaderboardID = "BestTimes";
            Make.Add<IOSManager>("IOSManager").leaderboardID = "BestTimes";
        }

        #region Audio
        /// The menu's own MusicManager (one-file music): its sources start empty, and the clips it
        /// assigns as the menu starts come from the StringClips entry per scene.
        static void Music() {
            GameObject go = Make.Object("Music");
            SmartAudioSource main = MusicSource("Main", go.transform);
            SmartAudioSource ambient = MusicSource("Ambient", go.transform);
            SmartAudioSource atmosphere = MusicSource("Atmosphere", go.transform);
            var music = go.AddComponent<MusicManager>();
            music.musicType = MusicType.OneFile;
            music.mainMusic = main;
            music.ambientMusic = ambient;
            music.atmosphereMusic = atmosphere;
            music.normalSnapshot = new AudioMixerSnapshot { name = "Normal" };
            music.dampedSnapshot = new AudioMixerSnapshot { name = "Damped" };
            music.fadeDownTime = 0.5f;
            music.fadeUpTime = 0.5f;
            music.gameCompletedMenuClip = Audio.GameCompletedMenuClip();
            music.musicClips = Audio.MusicClips();
        }

        static SmartAudioSource MusicSource(string name, Transform parent) {
            GameObject go = Make.Object(name, parent);
            AudioSource source = Make.Source(go);
            source.loop = true;
            return go.AddComponent<SmartAudioSource>();
        }
        #endregion

        #region Loading
        /// The loading block: its show and hide clips fade the block in and out (LoadingCurves stands
        /// in for their curves), with the tip's text and image on it. The level scenes that cover
        /// the view (the story's skip, the end of the last level) make the same one.
        internal static void Loading() {
            Canvas canvas = Make.Canvas("Loading");
            canvas.sortingOrder = 10;
            GameObject go = canvas.gameObject;
            var loading = go.AddComponent<LoadingScreen>();
            loading.block = Make.UI("Block", go.transform, Vector2.zero, new Vector2(Screen.width, Screen.height), typeof(Image)).GetComponent<Image>();
            loading.block.color = new Color(0f, 0f, 0f, 0f);
            loading.blockAnimation = loading.block.gameObject.AddComponent<Animation>();
            loading.blockAnimation.playAutomatically = false;
            loading.showLoadingNinja = new AnimationClip { name = "ShowLoadingNinja", length = 0.5f };
            loading.hideLoadingNinja = new AnimationClip { name = "HideLoadingNinja", length = 0.5f };
            loading.blockAnimation.AddClip(loading.showLoadingNinja, loading.showLoadingNinja.name);
            loading.blockAnimation.AddClip(loading.hideLoadingNinja, loading.hideLoadingNinja.name);
            loading.block.gameObject.AddComponent<LoadingCurves>();
            loading.loadCamera = Make.Object("LoadCamera", go.transform).AddComponent<Camera>();
            loading.loadCamera.enabled = false;

            var tips = go.AddComponent<TipManager>();
            tips.tipText = Make.Text("Tip", go.transform, new Vector2(0f, -300f));
            tips.tipImage = Make.UI("TipImage", go.transform, new Vector2(0f, -150f), new Vector2(200f, 200f), typeof(Image)).GetComponent<Image>();
            tips.showTime = 2f;
            // The menu sets no tip (the story scenes do); its loading screen keeps the tip's showTime.
            tips.tips = new Tip[0];
            tips.tipText.enabled = false;
            tips.tipImage.enabled = false;
        }

        /// The older fade-from-black block: opaque at start, lifted by the title animation's event.
        static void BlockCamera() {
            Canvas canvas = Make.Canvas("BlockCamera");
            canvas.sortingOrder = 9;
            GameObject go = canvas.gameObject;
            go.AddComponent<CanvasGroup>();
            var fade = go.AddComponent<FadeAlphaCanvasGroup>();
            fade.fadeTime = 0.5f;
            fade.enabled = false;
            go.AddComponent<BlockCameraLEGACY>();
            GameObject image = Make.UI("LoadingImage", go.transform, new Vector2(0f, -400f), new Vector2(200f, 200f), typeof(Image), typeof(Animation));
            go.GetComponent<BlockCameraLEGACY>().graphics = new Graphic[] { image.GetComponent<Image>() };
        }
        #endregion

        #region Title
        /// The title's animator: the splash, the language prompt, then Play (first time) or Continue.
        /// Its controller asset is absent, so its states and transitions are given here from the
        /// parameters SplashScreen, UseSelectedLanguageButton and YesEraseDataButton set; StateObjects
        /// shows each state's parts as its clips would.
        static Animator Title(Transform canvas) {
            GameObject go = Make.UI("Title", canvas, Vector2.zero, new Vector2(Screen.width, Screen.height));
            var animator = go.AddComponent<Animator>();
            animator.DefineState("Idle", 1f, true);
            animator.DefineState("Splash", 3f, false, "SplashEnd");
            animator.DefineState("ForcePlay", 1f, true);
            animator.DefineState("ForceContinue", 1f, true);
            animator.DefineTransition("Idle", "Enabled", true, "Entry");
            animator.DefineTransition("Entry", "UseSplash", true, "Splash");
            animator.DefineTransition("Entry", "UseSplash", false, "Title");
            animator.DefineTransition("SplashEnd", "SelectLanguage", true, "SelectLanguage");
            animator.DefineTransition("SplashEnd", "SelectLanguage", false, "Title");
            animator.DefineTransition("SelectLanguage", "LanguageOkay", true, "Title");
            animator.DefineTransition("Title", "UseContinue", true, "ForceContinue");
            animator.DefineTransition("Title", "FirstTime", true, "ForcePlay");
            animator.DefineTransition(null, "ForcePlay", true, "ForcePlay");
            animator.DefineTransition(null, "ForceContinue", true, "ForceContinue");
            // The controller's parameters start false.
            foreach (string parameter in new[] { "UseSplash", "SelectLanguage", "UseContinue", "FirstTime" }) animator.SetBool(parameter, false);
            animator.Play("Idle");

            var splash = go.AddComponent<SplashScreen>();
            splash.animator = animator;
            splash.showLanguageScreen = true;

            GameObject logo = Make.UI("Logo", go.transform, Vector2.zero, new Vector2(600f, 300f), typeof(Image));
            GameObject language = Make.UI("Language", go.transform, Vector2.zero, new Vector2(800f, 600f));
            LanguageButton("English", "en", language.transform, new Vector2(-200f, 100f));
            LanguageButton("Spanish", "es", language.transform, new Vector2(200f, 100f));
            Make.Button("Okay", language.transform, new Vector2(0f, -200f)).gameObject.AddComponent<UseSelectedLanguageButton>().animator = animator;

            var play = Make.Button("Play", go.transform, new Vector2(0f, -300f)).gameObject.AddComponent<LoadLevelButton>();
            play.level = 1;
            play.button = play.GetComponent<Button>();
            var resume = Make.Button("Continue", go.transform, new Vector2(0f, -300f)).gameObject.AddComponent<LoadCurrentLevelButton>();
            resume.button = resume.GetComponent<Button>();

            var shows = go.AddComponent<StateObjects>();
            shows.animator = animator;
            shows.Show(logo, "Splash").Show(language, "SelectLanguage").Show(play.gameObject, "ForcePlay").Show(resume.gameObject, "ForceContinue");

            // The splash clip's event at its start lifts the fade-from-black block.
            ClipEvents.On(animator).At("Splash", 0f, LiftBlock).At("ForcePlay", 0f, LiftBlock).At("ForceContinue", 0f, LiftBlock);
            return animator;
        }

        static void LiftBlock() {
            Singleton<BlockCameraLEGACY>.Instance.HideLoadingImage();
            Singleton<BlockCameraLEGACY>.Instance.Hide();
        }

        /// A language in the prompt's list: a press loads that language, which DataManager keeps in
        /// the player's data (the list's own script is absent from the game's code; its buttons'
        /// calls stand in for it).
        static void LanguageButton(string name, string code, Transform parent, Vector2 position) {
            Make.Button(name, parent, position, () => SmartLocalization.LanguageManager.Instance.ChangeLanguage(code));
        }
        #endregion

        #region Panels
        /// The menu grid: the main panel (row 0, column 0) and the level select (row 0, column 1).
        static SelectLevelButtonMenu[] Panels(Transform canvas, MenuCanvas settings) {
            GameObject go = Make.UI("Panels", canvas, Vector2.zero, new Vector2(Screen.width, Screen.height));
            var panels = go.AddComponent<PanelManager>();
            panels.menuMoveType = MenuMoveType.Panel;
            panels.switchTime = 0.5f;
            panels.interpolationType = InterpolationType.Hermite;

            GameObject main = Panel("Main", go.transform, 0, 0, Vector2.zero);
            Make.Button("LevelSelect", main.transform, new Vector2(0f, 0f), () => Singleton<PanelManager>.Instance.SelectPanel(0, 1));
            Make.Button("Settings", main.transform, new Vector2(0f, -100f), () => { settings.SetInitials(); settings.ShowCanvasGroup(); });
            GameObject gameCircle = Make.Button("GameCircle", main.transform, new Vector2(-300f, -400f)).gameObject;
            gameCircle.AddComponent<CanvasGroup>();
            gameCircle.AddComponent<GameCircleButton>();
            GameObject leaderboards = Make.Button("Leaderboards", main.transform, new Vector2(300f, -400f)).gameObject;
            leaderboards.AddComponent<CanvasGroup>();
            var showLeaderboards = leaderboards.AddComponent<ShowLeaderboardsButton>();
            GameObject notAuth = Make.UI("NotAuthenticated", main.transform, Vector2.zero, new Vector2(600f, 300f), typeof(CanvasGroup), typeof(Animator));
            showLeaderboards.notAuthPanel = notAuth.GetComponent<CanvasGroup>();
            showLeaderboards.notAuthAnimator = notAuth.GetComponent<Animator>();

            GameObject levels = Panel("Levels", go.transform, 0, 1, new Vector2(Screen.width, 0f));
            Make.Button("Back", levels.transform, new Vector2(-800f, 400f), () => Singleton<PanelManager>.Instance.SelectPanel(0, 0));
            var buttons = new SelectLevelButtonMenu[LevelScene.Count];
            for (int i = 1; i <= LevelScene.Count; i++) {
                GameObject button = Make.Button("Level" + i, levels.transform, new Vector2(-600f + 300f * (i - 1), 0f)).gameObject;
                var level = button.AddComponent<SelectLevelButtonMenu>();
                level.id = i;
                level.glow = Make.UI("Glow", button.transform, Vector2.zero, new Vector2(180f, 100f), typeof(Image)).GetComponent<Image>();
                level.glow.enabled = false;
                level.levelNumber = Make.Text("Number", button.transform, Vector2.zero);
                level.levelNumber.text = i.ToString();
                level.levelName = Make.Text("Name", button.transform, new Vector2(0f, -60f));
                level.levelName.enabled = false;
                buttons[i - 1] = level;
            }
            return buttons;
        }

        static GameObject Panel(string name, Transform parent, int row, int column, Vector2 position) {
            GameObject go = Make.UI(name, parent, position, new Vector2(Screen.width, Screen.height));
            var panel = go.AddComponent<PanelMenu>();
            Make.SetSerialized(panel, "rowPosition", row);
            Make.SetSerialized(panel, "columnPosition", column);
            return go;
        }
        #endregion

        #region Settings
        /// The settings panel (MenuCanvas), hidden at start: volumes, the power-saving and joystick
        /// toggles, the save, load, unlock, erase and cloud buttons; and the erase confirmation.
        static MenuCanvas Settings(Transform canvas, Animator title) {
            GameObject go = Make.UI("Settings", canvas, Vector2.zero, new Vector2(1200f, 900f));
            go.transform.localScale = Vector3.zero;
            var group = go.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            group.interactable = false;
            group.blocksRaycasts = false;
            go.AddComponent<ScalePanel>();
            var settings = go.AddComponent<MenuCanvas>();
            var relay = go.AddComponent<DataManagerRelay>();

            settings.sfx = Make.UI("Sfx", go.transform, new Vector2(0f, 350f), new Vector2(400f, 40f), typeof(Slider)).GetComponent<Slider>();
            settings.music = Make.UI("MusicVolume", go.transform, new Vector2(0f, 280f), new Vector2(400f, 40f), typeof(Slider)).GetComponent<Slider>();
            settings.powerSavingMode = Make.UI("PowerSaving", go.transform, new Vector2(0f, 200f), new Vector2(80f, 80f), typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            var powerSaving = settings.powerSavingMode.gameObject.AddComponent<TogglePowerSaving>();
            settings.powerSavingMode.onValueChanged.AddListener(powerSaving.OnValueChanged);
            // The floating-joystick choice is kept in the save; the menu's JoystickManager holds no
            // joysticks to switch.
            settings.visibleJoystick = Make.UI("VisibleJoystick", go.transform, new Vector2(0f, 120f), new Vector2(80f, 80f), typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            settings.visibleJoystick.onValueChanged.AddListener(settings.visibleJoystick.gameObject.AddComponent<ToggleVisibleJoystick>().OnValueChanged);

            Make.Button("Save", go.transform, new Vector2(-400f, 0f)).gameObject.AddComponent<SaveDataButton>();
            Make.Button("Load", go.transform, new Vector2(-200f, 0f)).gameObject.AddComponent<LoadDataButton>();
            Make.Button("UnlockAll", go.transform, new Vector2(0f, 0f)).gameObject.AddComponent<UnlockLevelsButton>();
            Make.Button("Sync", go.transform, new Vector2(-400f, -150f), relay.Sync);
            Make.Button("Fetch", go.transform, new Vector2(-200f, -150f), relay.Fetch);
            Make.Button("DeleteCloud", go.transform, new Vector2(0f, -150f), relay.DeleteCloudData);
            Make.Button("Close", go.transform, new Vector2(400f, 400f), settings.HideCanvasGroup);

            CanvasGroup confirm = Dialog("ConfirmErase", canvas);
            CanvasGroup erased = Dialog("DataErased", canvas);
            Make.Button("Erase", go.transform, new Vector2(200f, 0f), () => Open(confirm));
            var yes = Make.Button("Yes", confirm.transform, new Vector2(-150f, -100f)).gameObject.AddComponent<YesEraseDataButton>();
            yes.confirmErasePanel = confirm;
            yes.confirmErasePanelAnimator = confirm.GetComponent<Animator>();
            yes.dataErasedPanel = erased;
            yes.dataErasedPanelAnimator = erased.GetComponent<Animator>();
            yes.mainPanelAnimator = title;
            Make.Button("No", confirm.transform, new Vector2(150f, -100f), () => Close(confirm));
            Make.Button("Okay", erased.transform, new Vector2(0f, -100f), () => Close(erased));
            return settings;
        }

        /// A dialog whose animator shows it while its Enabled bool is set; closed, its canvas group
        /// takes no taps. It starts closed.
        static CanvasGroup Dialog(string name, Transform canvas) {
            GameObject go = Make.UI(name, canvas, Vector2.zero, new Vector2(800f, 500f), typeof(Animator));
            var group = go.AddComponent<CanvasGroup>();
            group.interactable = false;
            group.blocksRaycasts = false;
            var animator = go.GetComponent<Animator>();
            animator.DefineTransition(null, "Enabled", true, "Shown");
            animator.DefineTransition(null, "Enabled", false, "Hidden");
            animator.SetBool("Enabled", false);
            animator.Play("Hidden");
            return group;
        }

        static void Open(CanvasGroup dialog) {
            dialog.interactable = true;
            dialog.blocksRaycasts = true;
            dialog.GetComponent<Animator>().SetBool(AnimatorHash.Enabled, true);
        }

        static void Close(CanvasGroup dialog) {
            dialog.interactable = false;
            dialog.blocksRaycasts = false;
            dialog.GetComponent<Animator>().SetBool(AnimatorHash.Enabled, false);
        }
        #endregion


        /// Stands in for the clips' curves that switch a panel's parts on and off: each listed object
        /// is active only while the animator is in one of its states.
        sealed class StateObjects : MonoBehaviour {
            public Animator animator;
            readonly List<KeyValuePair<GameObject, string[]>> shows = new List<KeyValuePair<GameObject, string[]>>();

            public StateObjects Show(GameObject go, params string[] states) {
                shows.Add(new KeyValuePair<GameObject, string[]>(go, states));
                go.SetActive(false);
                return this;
            }

            void LateUpdate() {
                string state = animator.CurrentStateName();
                foreach (KeyValuePair<GameObject, string[]> show in shows) {
                    bool active = Array.IndexOf(show.Value, state) >= 0;
                    if (show.Key.activeSelf != active) show.Key.SetActive(active);
                }
            }
        }

        /// Stands in for the loading block's show and hide clips, whose curves fade the block's alpha:
        /// up over the show clip, down over the hide clip, and held where the last clip left it.
        sealed class LoadingCurves : MonoBehaviour {
            Animation clips;
            Image block;

            void Awake() {
                clips = GetComponent<Animation>();
                block = GetComponent<Image>();
            }

            void LateUpdate() {
                LoadingScreen loading = GetComponentInParent<LoadingScreen>();
                AnimationState show = clips[loading.showLoadingNinja.name];
                AnimationState hide = clips[loading.hideLoadingNinja.name];
                float alpha;
                if (show.enabled) alpha = show.normalizedTime;
                else if (hide.enabled) alpha = 1f - hide.normalizedTime;
                else alpha = clips.clip == loading.showLoadingNinja ? 1f : 0f;
                Color c = block.color;
                c.a = alpha;
                block.color = c;
            }
        }
    }
}
