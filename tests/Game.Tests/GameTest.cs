using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    /// Base of the tests: a fresh player loop, the Host's scenes registered, a temporary data folder,
    /// and the game's log lines captured.
    public abstract class GameTest : IDisposable {
        readonly TextWriter originalOut = Console.Out;
        readonly StringWriter log = new StringWriter();
        protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected GameTest() {
            PlayerLoop.Reset();
            Input.ResetInput();
            Directory.CreateDirectory(dataDir);
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            Console.SetOut(log);
            Host.Scenes.Register();
            // The game's own time scales are static, so they outlive a test that slowed them (stop
            // time); each test starts at normal time as a fresh run does.
            NinjaTime.SetTimeScale(1f, 0f);
            GuardTime.SetTimeScale(1f, 0f);
            EnvironmentTime.SetTimeScaleRaw(1f);
        }

        /// Loads the level with that build index and runs it until play starts (after its story, if
        /// it opens with one).
        protected static void StartLevel(int index) {
            UnityEngine.SceneManagement.SceneManager.LoadScene(Host.LevelScene.Name(index));
            for (int i = 0; i < 1500 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            Assert.True(Singleton<GameplayManager>.Instance.IsPlaying);
        }

        /// Runs until the HUD takes touches again after a scripted moment froze it, as a player waits.
        protected static void UntilUnfrozen() {
            for (int i = 0; i < 900 && !Singleton<FreezeManager>.Instance.graphicRaycaster.enabled; i++) PlayerLoop.Frame();
        }

        protected string Log {
            get { return log.ToString(); }
        }

        public void Dispose() {
            Console.SetOut(originalOut);
            PlayerLoop.Reset();
            Directory.Delete(dataDir, true);
        }
    }
}
