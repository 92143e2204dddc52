using System.IO;
using System.Text.Json;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// A level from its start to its end and back to the menu (J04, J17, J18) in the Host's level scene.
    public class LevelFlowTests : GameTest {
        static GameplayManager Gameplay {
            get { return Singleton<GameplayManager>.Instance; }
        }

        static CompletePlayerData Data {
            get { return Singleton<DataManager>.Instance.inGamePlayerData; }
        }

        static Transform Ninja(int id) {
            return Commands.Find("Ninja" + id).transform;
        }

        /// Sets the three ninjas down inside the goal tube's trigger, one after the other, and runs
        /// until the tube has taken them.
        static void WalkIntoGoal() {
            for (int id = 0; id < 3; id++) {
                Ninja(id).position = LevelCore.GoalPosition + new Vector3(0.3f * (id - 1), 0.5f, 0f);
                PlayerLoop.Frames(3);
            }
            UntilTheTimesShow();
        }

        /// Runs until the end-of-level panel shows the times and takes input (at most 10 s).
        static void UntilTheTimesShow() {
            CanvasGroup panel = Commands.Find("EndLevelPanel").GetComponent<CanvasGroup>();
            for (int i = 0; i < 600 && !panel.interactable; i++) PlayerLoop.Frame();
        }

        /// A save with that best time for Level1.
        void SaveBestTime(float time) {
            var data = new CompletePlayerData();
            data.bestTimes[1] = time;
            File.WriteAllText(Path.Combine(dataDir, "CompletePlayerData.json"), JsonSerializer.Serialize(data, new JsonSerializerOptions { IncludeFields = true }));
        }

        /// Level 1 opens on the whole level, the camera high over its centre zooming in, then glides
        /// down to the spawn tube, which drops the ninjas; play starts with the follow camera at the
        /// level's player distance and height. Level 2 skips the opening: the camera is on the tube
        /// at once.
        [Fact]
        public void J17_TheOpeningShowsWhatTheLevelChoosesThenTheSpawnTubeDropsTheNinjasAndPlayStarts() {
            SceneManager.LoadScene("Level1");
            PlayerLoop.Frames(2);
            Transform camera = Commands.Find("Main Camera").transform;
            float startHeight = camera.position.y;
            Assert.InRange(startHeight, 29.5f, 30f);
            Assert.True(Commands.Find("Main Camera").GetComponent<ZoomIn>().enabled);
            Assert.False(Gameplay.IsPlaying);

            PlayerLoop.Seconds(1.5f);
            Assert.InRange(camera.position.y, startHeight - 12f, startHeight - 8f);

            for (int i = 0; i < 900 && !Gameplay.IsPlaying; i++) PlayerLoop.Frame();
            Assert.False(Singleton<StartLevel>.Instance.enabled);
            var follow = Commands.Find("Main Camera").GetComponent<SmoothFollow>();
            Assert.True(follow.enabled);
            Assert.Equal(Singleton<LevelSettings>.Instance.playerSettings.Distance, follow.Distance);
            Assert.Equal(Singleton<LevelSettings>.Instance.playerSettings.Height, follow.Height);
            // The leader stands where the tube set it down; all three are shown and on the ground.
            Assert.Equal(Singleton<StartLevel>.Instance.GetNinjaPosition(0).position, Ninja(0).position);
            for (int id = 0; id < 3; id++) {
                Assert.Equal(0f, Ninja(id).position.y);
                Assert.True(Ninja(id).GetComponentInChildren<MeshRenderer>().enabled);
            }

            SceneManager.LoadScene("Level2");
            PlayerLoop.Frames(2);
            Assert.False(Commands.Find("Main Camera").GetComponent<ZoomIn>().enabled);
            Assert.True(Commands.Find("Main Camera").GetComponent<SmoothFollow>().enabled);
        }

        [Fact]
        public void J18_AllNinjasInTheGoalTubeEndTheLevelSaveTheTimeAndUnlockTheNextLevel() {
            StartLevel(1);
            // The joystick pushed straight up walks the group north into the goal tube.
            Commands.Drag(Commands.Find("Joystick"), new Vector2(260f, 420f), 4.5f);
            UntilTheTimesShow();

            Assert.True(Gameplay.IsEndingLevel);
            Assert.False(Gameplay.IsPlaying);
            Assert.InRange(Gameplay.levelTime, 3f, 5f);
            Assert.Equal(Gameplay.levelTime, Gameplay.bestLevelTime);
            Assert.Equal(2, Data.unlockedBasicStages);
            var saved = JsonSerializer.Deserialize<CompletePlayerData>(File.ReadAllText(Path.Combine(dataDir, "CompletePlayerData.json")), new JsonSerializerOptions { IncludeFields = true });
            Assert.Equal(2, saved.unlockedBasicStages);
            Assert.Equal(Gameplay.levelTime, saved.bestTimes[1]);
            Assert.Equal(Gameplay.levelTime.ToString().Substring(0, 5), Commands.Find("EndLevelPanel/CurrentTime").GetComponent<Text>().text);
            // A first time is a new best, which the reward popup marks.
            Assert.True(Commands.Find("Reward").GetComponent<Canvas>().enabled);

            Commands.Click(Commands.Find("EndLevelPanel/Next"));
            Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void J04_TheMenuButtonGoesBackToTheMenuAfterItsRealTimeWaitWithTheTipsReset() {
            StartLevel(1);
            Text tip = Commands.Find("Tips").GetComponent<TipManager>().tipText;
            tip.text = "A tip";
            tip.enabled = true;
            // Slowed game time does not stretch the wait.
            Time.timeScale = 0.2f;

            Commands.Click(Commands.Find("HUD/MenuButton"));
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
            Assert.Equal("A tip", tip.text);
            PlayerLoop.Seconds(0.12f);
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
            Assert.Equal("", tip.text);
            Assert.False(tip.enabled);
        }

        /// The joystick let go just after the group walked into the goal tube stops none of the
        /// ninjas on their way to their spots: the tube takes them and the times show.
        [Fact]
        public void LettingGoOfTheJoystickAtTheEndLeavesTheNinjasWalkingToTheirSpots() {
            StartLevel(1);
            GameObject joystick = Commands.Find("Joystick");
            Commands.Down(joystick);
            Commands.Move(joystick, new Vector2(260f, 420f));
            // The leader set down just short of the tube, the others following it in.
            Ninja(0).position = LevelCore.GoalPosition + new Vector3(0f, 0f, -2f);
            for (int i = 0; i < 300 && !Gameplay.IsEndingLevel; i++) PlayerLoop.Frame();
            Assert.True(Gameplay.IsEndingLevel);
            PlayerLoop.Seconds(0.1f);
            Commands.Up(joystick);
            UntilTheTimesShow();
            Assert.True(Commands.Find("EndLevelPanel").GetComponent<CanvasGroup>().interactable);
        }

        /// Level 2 closes on a screenshot: the HUD hides while it holds, then the times show.
        [Fact]
        public void Level2ClosesOnAScreenshotWithoutTheHud() {
            StartLevel(2);
            Singleton<MinionManager>.Instance.SetDetectable(false);
            // Turquoise, falling in at its checkpoint, is got out by the leader reaching it.
            Ninja(0).position = Checkpoints.IndividualPosition;
            PlayerLoop.Seconds(0.5f);
            for (int id = 0; id < 3; id++) {
                Ninja(id).position = LevelCore.GoalPosition + new Vector3(0.3f * (id - 1), 0.5f, 0f);
                PlayerLoop.Frames(3);
            }
            for (int i = 0; i < 600 && !Singleton<ScreenshotSequence>.Instance.enabled; i++) PlayerLoop.Frame();
            Assert.False(Commands.Find("HUD").activeSelf);
            UntilTheTimesShow();
            Assert.True(Commands.Find("HUD").activeSelf);
            Assert.True(Commands.Find("EndLevelPanel").GetComponent<CanvasGroup>().interactable);
        }

        [Fact]
        public void ASlowerEndKeepsTheSavedBestTimeAndShowsNoReward() {
            SaveBestTime(0.5f);
            StartLevel(1);
            Assert.Equal(0.5f, Gameplay.bestLevelTime);

            // A second of play, slower than the saved best.
            PlayerLoop.Seconds(1f);
            WalkIntoGoal();
            Assert.Equal(0.5f, Gameplay.bestLevelTime);
            Assert.Equal(0.5f, Data.bestTimes[1]);
            Assert.Equal("0.5", Commands.Find("EndLevelPanel/BestTime").GetComponent<Text>().text);
            Assert.False(Commands.Find("Reward").GetComponent<Canvas>().enabled);
        }

        [Fact]
        public void TheLevelEndsOnceAndItsClockStops() {
            StartLevel(1);
            Gameplay.End();
            float endTime = Gameplay.levelTime;
            PlayerLoop.Seconds(1f);
            Gameplay.levelTime = 50f;
            Gameplay.End();
            Assert.Equal(endTime, Data.bestTimes[1]);
            Assert.False(Gameplay.IsPlaying);
        }

        [Fact]
        public void NextAfterTheLastLevelLoadsTheMenu() {
            StartLevel(LevelScene.Count);
            Gameplay.LoadNextLevel();
            Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ARestartAskedForEachKilledNinjaRaisesOnceAndRespawnsInPlaceWhileAManualOneReloads() {
            StartLevel(1);
            int raised = 0;
            MonoAction onRestart = () => raised++;
            GameplayManager.OnRestartingLevel += onRestart;
            try {
                GameplayManager before = Gameplay;
                Gameplay.Restart(false, false, KillType.Guardbot, null);
                Gameplay.Restart(true, false, KillType.Guardbot, null);
                Assert.Equal(1, raised);
                Assert.False(Gameplay.IsPlaying);
                PlayerLoop.Seconds(4f);
                Assert.Same(before, Gameplay);
                Assert.True(Gameplay.IsPlaying);

                Gameplay.Restart(false, true, KillType.ManualRestart, null);
                PlayerLoop.Frames(2);
                Assert.NotSame(before, Gameplay);
                Assert.Equal("Level1", SceneManager.GetActiveScene().name);
            }
            finally {
                GameplayManager.OnRestartingLevel -= onRestart;
            }
        }
    }
}
