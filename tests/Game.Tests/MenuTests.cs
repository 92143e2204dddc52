/*
 * Plays the Menu scene as a user would. Start simulates a new run of the program on the same data
 * folder, clicks go to UI objects by path through Commands, and PlayerLoop advances simulated time
 * so animations finish before each check. Checks read scene objects, the in-game data of the
 * current DataManager through Data, and the save file on disk. Start must run before any click,
 * and the waits (just over 3 s for the splash, 0.5 s for panels, 1 s for slides) are what lets a
 * test see a settled state rather than one mid-animation.
 */
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// The Menu scene's jobs (J01-J03, J05-J08) as a player uses them from the Host's Menu scene.
    public class MenuTests : GameTest {
        string SaveFile {
            // The save lives in this test's dataDir. J05 expects the file to be absent before
            // Save, present after it, and gone after Erase.
            get { return Path.Combine(dataDir, "CompletePlayerData.json"); }
        }

        static CompletePlayerData Data {
            // Read anew on every use, so after a second Start it gives the data of whichever
            // DataManager is current, not data held from before.
            get { return Singleton<DataManager>.Instance.inGamePlayerData; }
        }

        /// Starts the program anew on the same data folder: nothing survives but the files, and the
        /// splash has not been shown in this run (SplashScreen keeps that in a private static).
        static void Start() {
            // The field is looked up by its private name. If that name changes, GetField returns
            // null and SetValue throws NullReferenceException. It is cleared first because a
            // static survives PlayerLoop.Reset, and the splash would otherwise be skipped.
            typeof(SplashScreen).GetField("isSplashShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            PlayerLoop.Reset();
            Scenes.Register();
            SceneManager.LoadScene(Scenes.Menu);
            // Two frames let the Menu scene finish loading and its objects start before any test
            // clicks.
            PlayerLoop.Frames(2);
        }

        static void Click(string path) {
            Commands.Click(Commands.Find(path));
        }

        static void OpenSettings() {
            Click("Canvas/Panels/Main/Settings");
            // Half a second lets the settings panel finish opening before its controls are clicked
            // or read.
            PlayerLoop.Seconds(0.5f);
        }

        [Fact]
        public void J01_FirstStartShowsTheSplashThenTheLanguagePromptThenPlay() {
            Start();
            var title = Commands.Find("Title").GetComponent<Animator>();
            Assert.Equal("Splash", title.CurrentStateName());
            Assert.True(Commands.Find("Logo").activeSelf);

            // Just past the splash's 3 seconds, so the title animator has moved on to the language
            // prompt.
            PlayerLoop.Seconds(3.1f);
            Assert.Equal("SelectLanguage", title.CurrentStateName());
            Click("Language/English");
            Click("Language/Okay");

            // On a first start the title forces Play and hides Continue, and the chosen language
            // is kept in the data as "en".
            Assert.Equal("ForcePlay", title.CurrentStateName());
            Assert.True(Commands.Find("Title/Play").activeSelf);
            Assert.False(Commands.Find("Title/Continue").activeSelf);
            Assert.True(Commands.Find("Music/Main").GetComponent<AudioSource>().isPlaying);
            Assert.Equal("en", Data.currentLanguage);
        }

        /// Okay with no language picked chooses none: the texts a level then shows are English, yet
        /// the choice stays empty, so the next start asks again.
        [Fact]
        public void OkayWithNoLanguagePickedLeavesTheChoiceEmptyThroughALevel() {
            Start();
            PlayerLoop.Seconds(3.1f);
            Click("Language/Okay");
            StartLevel(1);
            PlayerLoop.Seconds(2f);
            Assert.Equal("en", SmartLocalization.LanguageManager.Instance.LoadedLanguage);
            Assert.True(string.IsNullOrEmpty(Data.currentLanguage));
        }

        [Fact]
        public void J02_PanelsSlideAndTheSettingsPanelOpensFilledFromTheSave() {
            Start();
            // Set in the data without saving, to show that the settings panel fills its toggles
            // from the live data when it opens.
            Data.powerSavingMode = true;

            Click("Canvas/Panels/Main/LevelSelect");
            PlayerLoop.Seconds(1f);
            Assert.Equal(1, Singleton<PanelManager>.Instance.CurrentColumn);
            // Column 1 sits one screen width to the left. On a screen 1920 wide, for example, x
            // must lie between -1921 and -1919.
            Assert.InRange(((RectTransform)Commands.Find("Canvas/Panels").transform).anchoredPosition.x, -Screen.width - 1f, -Screen.width + 1f);

            Click("Canvas/Panels/Levels/Back");
            OpenSettings();
            var settings = Commands.Find("Canvas/Settings").GetComponent<CanvasGroup>();
            Assert.True(settings.blocksRaycasts);
            Assert.True(Commands.Find("Canvas/Settings").GetComponent<ScalePanel>().IsVisible);
            Assert.True(Commands.Find("Settings/PowerSaving").GetComponent<Toggle>().isOn);
            // The interface AudioSource is left holding the clip played when a window opens.
            Assert.Equal("OpenWindow", Commands.Find("UIAudio/Interface").GetComponent<AudioSource>().clip.name);

            Click("Settings/Close");
            Assert.False(settings.blocksRaycasts);
        }

        /// A paused game (time scale 0) still slides the panels, on real time.
        [Fact]
        public void J02_PanelsSlideWhileTheGameIsPaused() {
            Start();
            // With the time scale at 0, a slide driven by scaled time would not move, so reaching
            // the same position shows it runs on real time.
            Time.timeScale = 0f;
            Click("Canvas/Panels/Main/LevelSelect");
            PlayerLoop.Seconds(1f);
            Assert.InRange(((RectTransform)Commands.Find("Canvas/Panels").transform).anchoredPosition.x, -Screen.width - 1f, -Screen.width + 1f);
        }

        /// The settings panel closed and opened again by its Toggle item takes taps.
        [Fact]
        public void J02_TheSettingsPanelToggledOpenAgainTakesTaps() {
            Start();
            OpenSettings();
            Click("Settings/Close");
            PlayerLoop.Seconds(0.5f);
            // Runs the Toggle item of the MenuCanvas component's menu on the closed panel. The
            // click after it must then reach the PowerSaving toggle.
            Commands.Menu(Commands.Find("Canvas/Settings"), "MenuCanvas", "Toggle");
            PlayerLoop.Seconds(0.5f);
            Click("Settings/PowerSaving");
            Assert.True(Data.powerSavingMode);
        }

        [Fact]
        public void J03_ALockedLevelDoesNothingAndAnUnlockedOneLoadsItsScene() {
            Start();
            // On a fresh save only level 1 is unlocked, so Level2's button is not interactable.
            Assert.False(Commands.Find("Levels/Level2").GetComponent<Button>().interactable);

            Click("Levels/Level2");
            PlayerLoop.Seconds(1f);
            Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
            // Clicking the locked button must neither change scene nor raise the loading screen.
            Assert.False(Singleton<LoadingScreen>.Instance.IsBlocking);

            Click("Levels/Level1");
            PlayerLoop.Seconds(1f);
            // Build index 1 is level 1, the same index the stage test loads to play level 1.
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void J05_SaveIsReadBackAtTheNextStartAndEraseNeedsTheConfirmPanel() {
            Start();
            Assert.False(File.Exists(SaveFile));
            OpenSettings();
            // UnlockAll changes only the live data; it is Save that writes the file.
            Click("Settings/UnlockAll");
            Click("Settings/Save");
            Assert.True(File.Exists(SaveFile));

            // A second Start drops all objects, so these values can only come from reading the
            // file back.
            Start();
            Assert.Equal(LevelScene.Count, Data.unlockedBasicStages);
            Assert.Equal(LevelScene.Count, Singleton<DataManager>.Instance.GetMaximumUnlockedLevel());

            OpenSettings();
            // Erase only opens the confirm panel, and nothing is deleted until Yes is clicked.
            Click("Settings/Erase");
            Assert.True(Commands.Find("ConfirmErase").GetComponent<CanvasGroup>().blocksRaycasts);
            Click("ConfirmErase/Yes");
            PlayerLoop.Seconds(0.5f);
            Assert.False(File.Exists(SaveFile));
            // After erasing, the data is back to one unlocked stage, and Level5 is locked again.
            Assert.Equal(1, Data.unlockedBasicStages);
            Assert.False(Commands.Find("ConfirmErase").GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.True(Commands.Find("DataErased").GetComponent<CanvasGroup>().blocksRaycasts);
            Assert.False(Commands.Find("Levels/Level5").GetComponent<Button>().interactable);
        }

        [Fact]
        public void J06_PowerSavingSetsTheFrameRateAndTheData() {
            Start();
            // Without power saving the target frame rate is 60. Each click on the toggle switches
            // between 60 and 30, and the data flag follows.
            Assert.Equal(60, Application.targetFrameRate);
            OpenSettings();

            Click("Settings/PowerSaving");
            Assert.True(Data.powerSavingMode);
            Assert.Equal(30, Application.targetFrameRate);

            Click("Settings/PowerSaving");
            Assert.False(Data.powerSavingMode);
            Assert.Equal(60, Application.targetFrameRate);
        }

        /// The level's settings panel, opened from the HUD: the floating joystick instead of the
        /// free-form one, kept in the save, which walks the leader from where the finger lands;
        /// aiming by joystick or by the action button, one toggle on at a time, and with the action
        /// button chosen a drag away from it aims the dash; and power saving, which halves the
        /// frames the FPS counter counts.
        [Fact]
        public void J06_InALevelTheSettingsPickTheJoystickTheAimAndPowerSaving() {
            StartLevel(1);
            GameObject floating = Commands.Find("HUD/MinionControl/FloatingArea");
            GameObject freeForm = Commands.Find("HUD/MinionControl/FreeFormArea");
            // The free-form area is the default, and the floating one shows only once
            // VisibleJoystick is chosen.
            Assert.False(floating.activeSelf);
            Assert.True(freeForm.activeSelf);

            Commands.Click(Commands.Find("HUD/SettingsButton"));
            PlayerLoop.Seconds(0.5f);
            Commands.Click(Commands.Find("HUD/Settings/VisibleJoystick"));
            Assert.True(floating.activeSelf);
            Assert.False(freeForm.activeSelf);
            Assert.True(Data.visibleJoystick);
            Vector3 start = Commands.Find("Ninja0").transform.position;
            // A one-second drag from where the finger lands towards the top of the area must walk
            // the leader more than 3 units along +z.
            Commands.Drag(floating, new Vector2(1440f, 740f), 1f);
            Assert.True(Commands.Find("Ninja0").transform.position.z > start.z + 3f);

            Commands.Click(Commands.Find("HUD/Settings/AimJoystick"));
            Assert.Equal(AimJoystickType.Joystick, Singleton<AimManager>.Instance.aimJoystickType);
            Commands.Click(Commands.Find("HUD/Settings/AimActionButton"));
            Assert.Equal(AimJoystickType.ActionButton, Singleton<AimManager>.Instance.aimJoystickType);
            // Choosing the action button turns the joystick toggle off, so only one aim toggle is
            // on at a time.
            Assert.False(Commands.Find("HUD/Settings/AimJoystick").GetComponent<Toggle>().isOn);

            Commands.Click(Commands.Find("HUD/Settings/Close"));
            Vector3 pink = Commands.Find("Ninja0").transform.position;
            // A half-second drag from the action button towards the right aims the dash. It must
            // carry Ninja0 more than 3 units along +x.
            Commands.Drag(Commands.Find("ActionButton"), new Vector2(1900f, 520f), 0.5f);
            PlayerLoop.Seconds(0.5f);
            Assert.True(Commands.Find("Ninja0").transform.position.x - pink.x > 3f);

            // The walk north reached the focus trigger, whose scripted moment holds the HUD a while.
            UntilUnfrozen();
            Commands.Click(Commands.Find("HUD/SettingsButton"));
            Commands.Click(Commands.Find("HUD/Settings/PowerSaving"));
            // After two seconds with power saving on, the counter shows 30, half of the 60 it
            // shows otherwise.
            PlayerLoop.Seconds(2f);
            Assert.Equal("30", Commands.Find("CanvasFPS/FPSUpdate").GetComponent<Text>().text);
        }

        /// A second finger's tap while the first holds the floating joystick leaves it held: the
        /// leader walks on and the stick stays shown until the first finger lifts.
        [Fact]
        public void ASecondFingersTapLeavesTheFloatingJoystickHeld() {
            StartLevel(1);
            Commands.Click(Commands.Find("HUD/SettingsButton"));
            PlayerLoop.Seconds(0.5f);
            Commands.Click(Commands.Find("HUD/Settings/VisibleJoystick"));
            Commands.Click(Commands.Find("HUD/Settings/Close"));
            GameObject floating = Commands.Find("HUD/MinionControl/FloatingArea");
            Vector3 start = Commands.Find("Ninja0").transform.position;
            // The first finger goes down and moves, and then holds. The Click that follows stands
            // for a second finger's tap.
            Commands.Down(floating);
            Commands.Move(floating, new Vector2(1440f, 740f));
            Commands.Click(floating);
            PlayerLoop.Seconds(1f);
            // Full alpha means the stick is still shown while the first finger holds it.
            Assert.Equal(1f, floating.GetComponent<CanvasGroup>().alpha);
            Assert.True(Commands.Find("Ninja0").transform.position.z > start.z + 3f);
            Commands.Up(floating);
            // After the first finger lifts, the alpha falls to 0.3, compared to 3 decimal places.
            Assert.Equal(0.3f, floating.GetComponent<CanvasGroup>().alpha, 3);
        }

        /// The player picks Spanish in the first start's prompt: the story's subtitles are Spanish.
        [Fact]
        public void J07_TheChosenLanguageIsTheOneTheGameShows() {
            Start();
            PlayerLoop.Seconds(3.1f);
            Click("Language/Spanish");
            Click("Language/Okay");
            Assert.Equal("es", Data.currentLanguage);

            SceneManager.LoadScene(LevelScene.Name(3));
            // At 4.7 s into level 3, the story subtitle is showing its line, and the test expects
            // it in Spanish.
            PlayerLoop.Seconds(4.7f);
            Assert.Equal("Ven todo lo que se mueve.", Commands.Find("Story/Subtitle").GetComponent<Text>().text);
        }

        [Fact]
        public void J08_GameCircleOpensItsOverlayAndLeaderboardsStayInert() {
            Start();
            // The count is read before the clicks, so two clicks in a row must raise it by exactly
            // one request.
            int before = AGSClient.OverlayRequestCount;
            Click("Main/GameCircle");
            Click("Main/GameCircle");
            PlayerLoop.Seconds(0.5f);
            Assert.Equal(before + 1, AGSClient.OverlayRequestCount);

            // The leaderboards button is both not interactable and does not block raycasts, so it
            // takes no taps at all.
            Assert.False(Commands.Find("Main/Leaderboards").GetComponent<Button>().interactable);
            Assert.False(Commands.Find("Main/Leaderboards").GetComponent<CanvasGroup>().blocksRaycasts);
        }

        [Fact]
        public void ReturningToTheMenuKeepsTheFirstDataManagerAndItsUnsavedData() {
            Start();
            // Set in the live data only, never saved, so it can survive only if the first
            // DataManager does.
            Data.currentLevel = 3;
            DataManager first = Singleton<DataManager>.Instance;

            SceneManager.LoadScene(1);
            SceneManager.LoadScene(Scenes.Menu);
            PlayerLoop.Frames(2);
            // After going to a level and back, the Menu scene's own DataManager must not replace
            // or join the first one.
            Assert.Same(first, Singleton<DataManager>.Instance);
            Assert.Single(Object.FindObjectsOfType<DataManager>());
            Assert.Equal(3, Data.currentLevel);
        }

        [Fact]
        public void CompletingAStageUnlocksTheNextOnlyOnceAndKeepsTheLowestTime() {
            Start();
            DataManager data = Singleton<DataManager>.Instance;

            // Each UnlockNextLevel follows a LoadScene of the stage just played. Playing 1 unlocks
            // 2 and moves currentLevel to 2.
            SceneManager.LoadScene(1);
            data.UnlockNextLevel();
            Assert.Equal(2, Data.unlockedBasicStages);
            Assert.Equal(2, Data.currentLevel);
            SceneManager.LoadScene(2);
            data.UnlockNextLevel();
            // Replaying stage 1 after 2 leaves unlockedBasicStages at 3 rather than adding a
            // fourth, and completedBasicStages counts 2 stages.
            SceneManager.LoadScene(1);
            data.UnlockNextLevel();
            Assert.Equal(3, Data.unlockedBasicStages);
            Assert.Equal(3, Data.currentLevel);
            Assert.Equal(2, Data.completedBasicStages);

            // Completing the last stage must not unlock past LevelScene.Count.
            SceneManager.LoadScene(LevelScene.Count);
            data.UnlockNextLevel();
            Assert.Equal(LevelScene.Count, Data.unlockedBasicStages);

            // 40 is kept, 55 is higher and is ignored, and 0 is ignored too, so the best time for
            // stage 1 stays 40.
            data.SetBestTime(1, 40f);
            data.SetBestTime(1, 55f);
            data.SetBestTime(1, 0f);
            Assert.Equal(40f, Data.bestTimes[1]);
        }
    }
}
