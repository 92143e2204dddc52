using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// The final level with the credits (J19), the story with hold to skip (J20) and the level
    /// tutorials (J21), as the Host's level scene holds them.
    public class StoryTutorialTests : GameTest {
        /// J19: the yellow ninja's pulse breaks both final vats, which starts the ending: the level
        /// counts as done (next level unlocked, the time kept as the best), the score the saved best
        /// times add up to (in hundredths of a second) goes to the GameCircle leaderboard, the
        /// credits roll and, once the screen is blocked, the game is marked completed.
        [Fact]
        public void J19_BreakingBothFinalVatsStartsTheEndingAndTheCreditsAndCompletesTheGame() {
            var saved = new CompletePlayerData();
            for (int i = 1; i <= 4; i++) saved.bestTimes[i] = 10f * i + 0.25f;
            System.IO.File.WriteAllText(System.IO.Path.Combine(dataDir, "CompletePlayerData.json"), System.Text.Json.JsonSerializer.Serialize(saved, new System.Text.Json.JsonSerializerOptions { IncludeFields = true }));
            StartLevel(5);
            var sequence = Object.FindObjectOfType<FinalLevelSequence>();
            // Turquoise waits in its vat: it is left behind first, then pink, so that yellow leads
            // from the spawn.
            foreach (string area in new[] { "Area1", "Area0" }) {
                Commands.Drag(Commands.Find(area), new Vector2(1250f, 650f), 0f);
                PlayerLoop.Frames(30);
            }
            Commands.Click(Commands.Find("ActionButton"));
            PlayerLoop.Seconds(0.5f);
            Assert.True(sequence.enabled);
            Assert.False(Singleton<GameplayManager>.Instance.IsPlaying);
            Assert.True(Singleton<GameplayManager>.Instance.levelTime > 0.5f);
            Assert.Equal(Singleton<GameplayManager>.Instance.levelTime, Singleton<DataManager>.Instance.inGamePlayerData.bestTimes[5]);
            long score = (long)Mathf.Round((101f + Singleton<GameplayManager>.Instance.levelTime) * 100f);
            Assert.Contains("AGSClient: score " + score + " submitted to leaderboard BestTimes", Log);

            PlayerLoop.Seconds(3f);
            Assert.True(Commands.Find("Credits/Handle").activeSelf);
            Assert.False(Singleton<DataManager>.Instance.inGamePlayerData.gameCompleted);

            PlayerLoop.Seconds(6f);
            Assert.True(Singleton<DataManager>.Instance.inGamePlayerData.gameCompleted);
        }

        /// J20: the story plays the comic, then the commercial with its subtitles in turn; a hold on
        /// skip shorter than its fill (two seconds) does nothing, a full one skips the story behind
        /// the loading block, which lifts as the level begins.
        [Fact]
        public void J20_TheStoryStepsThroughItsSequenceAndAFullHoldSkipsIt() {
            SceneManager.LoadScene(LevelScene.Name(3));
            PlayerLoop.Seconds(1f);
            var story = Object.FindObjectOfType<StoryScene>();
            Assert.True(Object.FindObjectOfType<Comic>().enabled);
            // The level's enemies wait for play to begin.
            Assert.False(Commands.Find("RobotManager/Robot").GetComponent<ControlRobot>().enabled);
            PlayerLoop.Seconds(2.5f);
            Assert.True(Object.FindObjectOfType<Commercial>().enabled);
            PlayerLoop.Seconds(1.2f);
            Assert.Equal("They see everything that moves.", Commands.Find("Story/Subtitle").GetComponent<Text>().text);

            Commands.Hold(Commands.Find("Story/Skip"), 1f);
            PlayerLoop.Seconds(1f);
            Assert.True(story.enabled);

            // A full hold, during the story's own animation, covers the view and stops the story;
            // then the block lifts and the level begins.
            Assert.True(story.IsPlayingAnimation);
            Commands.Hold(Commands.Find("Story/Skip"), 2.2f);
            bool covered = false;
            for (int i = 0; i < 120 && story.enabled; i++) {
                covered |= Singleton<LoadingScreen>.Instance.IsCompletelyBlocking;
                PlayerLoop.Frame();
            }
            covered |= Singleton<LoadingScreen>.Instance.IsCompletelyBlocking;
            Assert.True(covered);
            Assert.False(story.enabled);
            Assert.False(story.IsPlayingAnimation);
            Assert.False(Singleton<GameplayManager>.Instance.IsPlaying);
            for (int i = 0; i < 600 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            Assert.True(Singleton<GameplayManager>.Instance.IsPlaying);
            Assert.False(Singleton<LoadingScreen>.Instance.IsBlocking);
        }

        /// J20: the comic and the commercial, ticked on again once the story is over, play their
        /// animation again and switch off only once it and their sound have finished.
        [Fact]
        public void J20_TheComicAndTheCommercialEnabledAgainPlayAgain() {
            StartLevel(3);
            var comic = Object.FindObjectOfType<Comic>();
            var commercial = Object.FindObjectOfType<Commercial>();
            Commands.Enable(comic.gameObject, "Comic");
            Commands.Enable(commercial.gameObject, "Commercial");
            PlayerLoop.Seconds(1f);
            Assert.True(comic.enabled && comic.legacyAnimation.isPlaying);
            Assert.True(commercial.enabled && commercial.legacyAnimation.isPlaying);
            PlayerLoop.Seconds(3.5f);
            Assert.False(comic.enabled);
            Assert.False(commercial.enabled);
        }

        /// J21: once the leader has walked past the first checkpoint with no ninja released and the
        /// lever off, the turquoise ninja's bubble asks, in the player's language, to drag a ninja
        /// away; releasing one from the wheel hides it. The input hint on the way pops up, then goes.
        [Fact]
        public void J21_TheReleaseBubbleShowsItsTextUntilANinjaIsReleased() {
            SceneManager.LoadScene(LevelScene.Name(2));
            PlayerLoop.Seconds(8f);
            var bubble = Singleton<SpeechBubbleTurcusNinja>.Instance;
            Assert.False(bubble.IsVisible);

            // Walking past the input hint's trigger pops the hint up.
            GameObject hint = Commands.Find("Tutorial/InputHint");
            Commands.Drag(Commands.Find("HUD/MinionControl/JoystickBase/Joystick"), new Vector2(260f, 340f), 1f);
            Assert.True(hint.activeSelf);
            PlayerLoop.Frames(20);
            Assert.True(bubble.IsVisible);
            Assert.Equal("Drag me away to release me", Commands.Find("Tutorial/BubbleTurcusNinja/Text").GetComponent<Text>().text);

            Commands.Drag(Commands.Find("Area0"), new Vector2(1250f, 650f), 0f);
            PlayerLoop.Seconds(1f);
            Assert.False(bubble.IsVisible);
            Assert.False(hint.activeSelf);
        }

        /// J21, the full dispatch sequence where the level runs it: each step's bubble shows once the
        /// one before is done. Turquoise released, pink on the stepper, turquoise taken back from the
        /// container, the lever pulled, and the group whole again. It stays in the dock, whose slot
        /// runs it again.
        [Fact]
        public void J21_TheDispatchSequenceShowsEachStepsBubbleOnceThePlayerDidThePreviousStep() {
            StartLevel(4);
            PlayerLoop.Seconds(0.5f);
            var ninja = Singleton<SpeechBubbleTurcusNinja>.Instance;
            var container = Singleton<SpeechBubbleContainer0>.Instance;
            Text containerText = Commands.Find("Tutorial/BubbleContainer0/Text").GetComponent<Text>();
            Assert.True(ninja.IsVisible);
            Assert.Equal("Drag me away to release me", Commands.Find("Tutorial/BubbleTurcusNinja/Text").GetComponent<Text>().text);
            var slot = Commands.Find("Dock/Slot0").GetComponent<DockStickyTutorial>();
            Assert.True(slot.enabled);
            Assert.Equal(1, Singleton<TutorialManager>.Instance.StickyTutorialCount);

            Commands.Drag(Commands.Find("Area1"), new Vector2(1250f, 650f), 0f);
            PlayerLoop.Seconds(1f);
            Assert.False(ninja.IsVisible);
            Assert.False(container.IsVisible);

            // The step is done once the stepper's spark has reached its door and opened it.
            DoorNoiseTests.WalkTo(0, Doors.StepperPosition);
            PlayerLoop.Seconds(3f);
            Assert.True(container.IsVisible);
            Assert.Equal("Select me", containerText.text);

            Commands.Click(Commands.Find("Container0"));
            PlayerLoop.Seconds(1f);
            Assert.False(container.IsVisible);

            DoorNoiseTests.WalkTo(1, Doors.LeverPosition + new Vector3(1f, 0f, 1f));
            Commands.Click(Commands.Find("ActionButton"));
            PlayerLoop.Seconds(3f);
            Assert.True(container.IsVisible);
            Assert.Equal("Walk to me", containerText.text);

            Commands.Drag(Commands.Find("Head0"), new Vector2(1560f, 330f), 0f);
            PlayerLoop.Seconds(1f);
            Assert.False(container.IsVisible);

            // A press on its dock slot runs the tutorial again from its first step.
            Commands.Click(slot.gameObject);
            PlayerLoop.Seconds(0.5f);
            Assert.True(ninja.IsVisible);
        }

        static int IndicatorsAt(Vector3 position) {
            int count = 0;
            foreach (Indicator indicator in Object.FindObjectsOfType<Indicator>()) {
                if (indicator.enabled && Vector3.Distance(indicator.transform.position, position) < 0.1f) count++;
            }
            return count;
        }

        /// J21, Level1's tutorials: the short dispatch tutorial asks for a release only until one is
        /// done; the two-ninja tutorial (the reassembling sticky's, in the dock beside the dash
        /// group's) asks to release pink, to switch to turquoise's group and shows the group's bubble
        /// once they regroup. Level2's: the move hint shows as a ninja walks in and goes with the next
        /// joystick move, not to show again; the lever tutorial points at both levers, each pointer
        /// going as its lever is pulled.
        [Fact]
        public void J21_TheLevelTutorialsFollowTheReleasesRegroupsHintsAndLevers() {
            StartLevel(1);
            var ninja = Singleton<SpeechBubbleTurcusNinja>.Instance;
            var container = Singleton<SpeechBubbleContainer0>.Instance;
            Text containerText = Commands.Find("Tutorial/BubbleContainer0/Text").GetComponent<Text>();
            PlayerLoop.Frames(2);
            Assert.True(ninja.IsVisible);
            Assert.Equal("Tap to select me", containerText.text);
            Assert.Equal(2, Singleton<TutorialManager>.Instance.StickyTutorialCount);

            Commands.Drag(Commands.Find("Area0"), new Vector2(1250f, 650f), 0f);
            PlayerLoop.Seconds(1f);
            Assert.False(ninja.IsVisible);
            Assert.Equal("Tap again to toggle between us", containerText.text);
            Commands.Click(Commands.Find("Container0"));
            PlayerLoop.Seconds(1f);
            Assert.False(container.IsVisible);
            Commands.Drag(Commands.Find("Head1"), new Vector2(1495f, 220f), 0f);
            PlayerLoop.Frames(10);
            Assert.True(Singleton<SpeechBubbleDouble>.Instance.IsVisible);
            Assert.Equal("We are in a group now", Commands.Find("Tutorial/BubbleDouble/Text").GetComponent<Text>().text);
            PlayerLoop.Seconds(3.5f);
            Assert.False(Singleton<SpeechBubbleDouble>.Instance.IsVisible);

            StartLevel(2);
            container = Singleton<SpeechBubbleContainer0>.Instance;
            Transform leader = Commands.Find("Ninja0").transform;
            Vector3 hint = LevelCore.SpawnPosition + Tutorial.MoveHintOffset;
            leader.position = hint;
            PlayerLoop.Frames(10);
            Assert.True(container.IsVisible);
            Commands.Drag(Commands.Find("HUD/MinionControl/JoystickBase/Joystick"), new Vector2(260f, 140f), 0.5f);
            PlayerLoop.Seconds(1f);
            Assert.False(container.IsVisible);
            leader.position = hint;
            PlayerLoop.Frames(10);
            Assert.False(container.IsVisible);

            Assert.Equal(1, IndicatorsAt(Doors.LeverPosition));
            Assert.Equal(1, IndicatorsAt(Doors.SecondLeverPosition));
            leader.position = Doors.SecondLeverPosition + new Vector3(1f, 0f, 0f);
            PlayerLoop.Frames(2);
            Commands.Click(Commands.Find("ActionButton"));
            PlayerLoop.Seconds(1f);
            Assert.Equal(1, IndicatorsAt(Doors.LeverPosition));
            Assert.Equal(0, IndicatorsAt(Doors.SecondLeverPosition));
            leader.position = hint;
            PlayerLoop.Frames(2);
            leader.position = Doors.LeverPosition + new Vector3(1f, 0f, 0f);
            PlayerLoop.Frames(2);
            Commands.Click(Commands.Find("ActionButton"));
            PlayerLoop.Seconds(3f);
            Assert.Equal(0, IndicatorsAt(Doors.LeverPosition));
            Assert.False(Commands.Find("LeverTutorial").GetComponent<StickyLever>().enabled);
        }
    }
}
