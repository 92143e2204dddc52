using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    /// The robot's job (J26 patrol, spot, shoot, cocoon stun) and the bombs' (J27 roam, explode,
    /// respawn) in the Host's level scene.
    public class RobotBombTests : GameTest {
        /// The robot walks its route; a ninja put in its sight is spotted (the exclamation mark) and
        /// shot dead. After the restart, turquoise's shuriken thrown at its back stuns it into its
        /// cocoon, where it stands for its time, and it walks on.
        [Fact]
        public void J26_TheRobotPatrolsSpotsAndShootsANinjaAndAShurikenStunsIt() {
            StartLevel(3);
            Transform robot = Commands.Find("Robot0").transform;
            Vector3 from = robot.position;
            float moved = 0f;
            for (int i = 0; i < 6; i++) {
                PlayerLoop.Seconds(0.5f);
                moved = Mathf.Max(moved, Vector3.Distance(from, robot.position));
            }
            Assert.True(moved > 1f);

            // The others stay by the spawn tube rather than follow the leader across the level.
            Singleton<MinionManager>.Instance.MakeAllNinjaIndependent();
            Transform ninja = Commands.Find("Ninja0").transform;
            // Half a step south of the robot's line, clear of the goal tube north of it.
            Vector3 south = new Vector3(0f, 0f, -0.5f);
            ninja.position = robot.position + robot.forward * 3f + south;
            var death = ninja.GetComponent<DeathMinion>();
            for (int i = 0; i < 300 && !death.enabled; i++) PlayerLoop.Frame();
            Assert.True(death.enabled);
            Assert.True(robot.GetComponent<SpotRobot>().enabled);
            Assert.Contains(Object.FindObjectsOfType<ExclamationMark>(), mark => mark.enabled);

            for (int i = 0; i < 900 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            GameObject thrower = SkillTests.Lead(1);
            thrower.transform.position = robot.position - robot.forward * 3f + south;
            thrower.transform.rotation = robot.rotation;
            PlayerLoop.Seconds(0.5f);
            SkillTests.Press(true);
            PlayerLoop.Frames(10);
            SkillTests.Press(false);
            var cocoon = robot.GetComponent<CocoonRobot>();
            for (int i = 0; i < 60 && !cocoon.enabled; i++) PlayerLoop.Frame();
            Assert.True(cocoon.enabled);
            Assert.False(robot.GetComponent<PatrolRobot>().enabled);
            // The cocooned robot stays where it was hit.
            Vector3 hitAt = robot.position;
            PlayerLoop.Seconds(1f);
            Assert.InRange(Vector3.Distance(hitAt, robot.position), 0f, 0.1f);

            PlayerLoop.Seconds(Robots.StunTime);
            Assert.False(cocoon.enabled);
            Assert.True(robot.GetComponent<PatrolRobot>().enabled);
        }

        /// Two ninjas walk into the robot's sight one after the other, and the first then touches it:
        /// the robot turns on the ninja that touched it, not on the one that came in last.
        [Fact]
        public void J26_ATouchTurnsTheRobotOnTheNinjaThatTouchedIt() {
            StartLevel(3);
            Singleton<MinionManager>.Instance.MakeAllNinjaIndependent();
            Transform robot = Commands.Find("Robot0").transform;
            Transform first = Commands.Find("Ninja0").transform;
            Transform second = Commands.Find("Ninja1").transform;
            Vector3 south = new Vector3(0f, 0f, -0.5f);
            first.position = robot.position + robot.forward * 3f + south;
            var spot = robot.GetComponent<SpotRobot>();
            for (int i = 0; i < 300 && !spot.enabled; i++) PlayerLoop.Frame();
            second.position = robot.position + robot.forward * 4.5f + south;
            PlayerLoop.Frames(5);
            first.position = robot.position + robot.forward * 0.8f + south;
            PlayerLoop.Frames(5);
            var head = robot.Find("Head").GetComponent<PathologicalGames.SmoothLookAtConstraint>();
            Assert.True(head.target.IsChildOf(first));
        }

        /// The big robot, made by its manager from the prefab, walks its route with the level's
        /// big-robot priority.
        [Fact]
        public void J26_TheBigRobotWalksItsRoute() {
            StartLevel(3);
            Transform big = Commands.Find("BigRobotManager/BigRobot0").transform;
            Vector3 from = big.position;
            PlayerLoop.Seconds(2f);
            Assert.True(Vector3.Distance(from, big.position) > 1f);
            Assert.Equal(Singleton<PriorityManager>.Instance.bigRobotPriority, big.GetComponent<UnityEngine.AI.NavMeshAgent>().avoidancePriority);
        }

        /// The strong bomb's force field takes turquoise's shuriken: it ripples with the impact's
        /// sound, and the bomb stays whole.
        [Fact]
        public void J27_AShurikenRipplesTheStrongBombsForceField() {
            StartLevel(3);
            GameObject strong = Commands.Find("StrongBombManager/StrongBomb0");
            SkillTests.ThrowAt(strong.transform.position);
            Assert.Equal("ElectricityImpact", Commands.Find("WorldAudio/Impact").GetComponent<AudioSource>().clip.name);
            Assert.True(strong.transform.Find("ForceField").GetComponent<Animation>().isPlaying);
            Assert.False(strong.GetComponent<ExplosionBomb>().IsExploding);
        }

        /// The leader walks into the weak bomb's lane: the bomb rolling along it explodes on the
        /// ninja and kills it, its blast sets off the strong bomb beside the lane, and both rebuild
        /// and roam again from their spawnpoints.
        [Fact]
        public void J27_ABombExplodesOnANinjaChainsAndRespawns() {
            StartLevel(3);
            GameObject joystick = Commands.Find("Joystick");
            Commands.Drag(joystick, (Vector2)joystick.transform.position + new Vector2(0f, 100f), 1.2f);
            var weak = Commands.Find("WeakBombManager/WeakBomb0").GetComponent<ExplosionBomb>();
            var strong = Commands.Find("StrongBombManager/StrongBomb0").GetComponent<ExplosionBomb>();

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
