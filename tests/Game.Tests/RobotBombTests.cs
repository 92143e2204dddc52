using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// The bombs' job (J27 roam, explode, respawn) in the Host's level scene.
    public class RobotBombTests : GameTest {
        /// Loads the level with the bombs and runs it until play starts.
        static void StartLevel() {
            SceneManager.LoadScene(LevelScene.Name(3));
            for (int i = 0; i < 600 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            Assert.True(Singleton<GameplayManager>.Instance.IsPlaying);
        }

        /// The leader walks into the weak bomb's lane: the bomb rolling along it explodes on the
        /// ninja and kills it, its blast sets off the strong bomb beside the lane, and both rebuild
        /// and roam again from their spawnpoints.
        [Fact]
        public void J27_ABombExplodesOnANinjaChainsAndRespawns() {
            StartLevel();
            GameObject joystick = Commands.Find("Joystick");
            Commands.Drag(joystick, (Vector2)joystick.transform.position + new Vector2(0f, 100f), 0.6f);
            var weak = Commands.Find("WeakBomb").GetComponent<ExplosionBomb>();
            var strong = Commands.Find("StrongBomb").GetComponent<ExplosionBomb>();

            for (int i = 0; i < 600 && !strong.IsExploding; i++) PlayerLoop.Frame();
            Assert.True(weak.IsExploding);
            Assert.True(strong.IsExploding);
            Assert.True(Commands.Find("Ninja0").GetComponent<DeathMinion>().enabled);

            PlayerLoop.Seconds(Robots.RespawnTime + 0.5f);
            Assert.False(weak.IsExploding);
            Assert.True(weak.GetComponent<PatrolBomb>().enabled);
            Assert.True(weak.transform.position.x < Robots.WeakRoute[0].x + 2.5f);
        }
    }
}
