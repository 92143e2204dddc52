using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// The ninjas' jobs (J10 joystick, J11 locomotion and following, J22 registry) in the Host's
    /// level scene, and the rules of walking, spawning, pushing and sticking they rest on.
    public class NinjaTests : GameTest {
        const string Knob = "HUD/MinionControl/JoystickBase/Joystick";

        static Transform Ninja(int id) {
            return Commands.Find("Ninja" + id).transform;
        }

        /// The knob sits at screen (260, 240); a drag to a point holds it there for that long.
        static void Steer(Vector2 to, float seconds) {
            Commands.Drag(Commands.Find(Knob), to, seconds);
        }

        [Fact]
        public void J10_TheJoystickWalksTheCurrentNinjaWhereItPointsAndReleasingStopsIt() {
            StartLevel(1);
            Vector3 start = Ninja(0).position;

            Steer(new Vector2(420f, 240f), 1f);
            Vector3 east = Ninja(0).position;
            Assert.InRange(east.x - start.x, 4f, 8f);
            // The joystick reads against the follow camera, whose yaw lags a little behind the leader.
            Assert.InRange(Mathf.Abs(east.z - start.z), 0f, 0.5f);

            PlayerLoop.Seconds(1f);
            Assert.InRange(Ninja(0).position.x - east.x, 0f, 0.5f);
            Assert.False(Ninja(0).GetComponent<NavGridAgent>().IsMoving());

            Steer(new Vector2(260f, 400f), 1f);
            Assert.InRange(Ninja(0).position.z - east.z, 4f, 8f);
            Assert.True(Singleton<MinionManager>.Instance.AmICurrent(0));
        }

        [Fact]
        public void J11_TheOthersTrailTheLeaderInALineEachBehindTheOneBefore() {
            StartLevel(1);
            Steer(new Vector2(260f, 400f), 2f);
            PlayerLoop.Seconds(1.5f);

            Vector3 leader = Ninja(0).position, second = Ninja(1).position, third = Ninja(2).position;
            Assert.InRange(leader.z - second.z, 1.2f, 2.1f);
            Assert.InRange(second.z - third.z, 1.2f, 2.1f);
            Assert.InRange(Mathf.Abs(second.x - leader.x), 0f, 0.3f);
            Assert.InRange(Mathf.Abs(third.x - leader.x), 0f, 0.3f);
            Assert.Equal(new[] { 1, 2 }, Singleton<MinionManager>.Instance.GetFollowerIDs());
        }

        /// Once a head is dragged off the wheel, the ninja NinjaCache gives for the wheel's current
        /// id is the one the game now leads.
        [Fact]
        public void J22_NinjaCacheAndTheWheelAgreeOnTheCurrentNinjaAfterASwitch() {
            StartLevel(1);
            Commands.Drag(Commands.Find("Area0"), new Vector2(1250f, 650f), 0f);
            PlayerLoop.Frames(30);
            int current = Singleton<DragManager>.Instance.CurrentNinja;
            Assert.Equal(1, current);
            Assert.Same(Singleton<MinionManager>.Instance.currentMinion, Singleton<NinjaCache>.Instance.GetObject(current));
        }

        [Fact]
        public void DuringTheSpawnTheNinjasRideTheTubesHandlesAndTheJoystickMovesNobody() {
            SceneManager.LoadScene(LevelScene.Name(1));
            var start = Commands.Find("SpawnTube").GetComponent<global::StartLevel>();
            for (int i = 0; i < 600 && !start.enabled; i++) PlayerLoop.Frame();
            PlayerLoop.Seconds(0.5f);
            Assert.True(start.enabled);

            Steer(new Vector2(260f, 400f), 0.3f);
            // The handles move in LateUpdate, after the ninjas copied them, so a frame's step apart.
            for (int id = 0; id < 3; id++) {
                Assert.InRange(Vector3.Distance(start.GetNinjaPosition(id).position, Ninja(id).position), 0f, 0.3f);
            }

            for (int i = 0; i < 600 && start.enabled; i++) PlayerLoop.Frame();
            // Each landing rings a noise of 10 where the ninja stands and ends its trail.
            Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType<NoiseLampEffect>(), ring => ring.enabled && ring.transform.localScale.x == 10f).Length);
            Assert.False(Ninja(0).GetComponent<TrailMinion>().Enabled);
            Vector3 landed = Ninja(0).position;
            Steer(new Vector2(260f, 400f), 0.5f);
            Assert.True(Ninja(0).position.z > landed.z + 1f);
        }

        /// J11, the push: the leader walking north into the trigger by the stepper's door is pushed
        /// back south for the push's time, and steers again after it.
        [Fact]
        public void WalkingIntoAPushTriggerPushesTheNinjaBackForAWhile() {
            StartLevel(2);
            Singleton<MinionManager>.Instance.SetDetectable(false);
            Ninja(0).position = Doors.StepperDoorPosition + new Vector3(0f, 0f, -3f);
            var push = Ninja(0).GetComponent<PushNinja>();
            Commands.Down(Commands.Find(Knob));
            Commands.Move(Commands.Find(Knob), new Vector2(260f, 400f));
            for (int i = 0; i < 60 && !push.enabled; i++) PlayerLoop.Frame();
            Assert.True(push.enabled);
            Commands.Up(Commands.Find(Knob));
            float pushedFrom = Ninja(0).position.z;
            PlayerLoop.Seconds(0.3f);
            Assert.True(Ninja(0).position.z < pushedFrom - 1f);
            PlayerLoop.Seconds(0.3f);
            Assert.False(push.enabled);
            Vector3 after = Ninja(0).position;
            Steer(new Vector2(420f, 240f), 0.5f);
            Assert.True(Ninja(0).position.x > after.x + 1f);
        }

        [Fact]
        public void AScriptedWalkArrivesTurnsToTheSpotsFacingAndEndsItself() {
            StartLevel(1);
            Singleton<MinionManager>.Instance.MakeAllNinjaIndependent();
            Transform spot = Make.Object("Spot", null, new Vector3(3f, 0f, -3f)).transform;
            spot.eulerAngles = new Vector3(0f, 90f, 0f);

            WalkNinja walk = Singleton<NinjaCache>.Instance.GetWalkNinja(2);
            walk.SetDestination(spot);
            walk.enabled = true;
            PlayerLoop.Seconds(6f);

            Assert.False(walk.enabled);
            Assert.False(Ninja(2).GetComponent<NavGridAgent>().enabled);
            Assert.InRange(Vector3.Distance(Ninja(2).position, spot.position), 0f, 0.15f);
            Assert.InRange(Quaternion.Angle(Ninja(2).rotation, spot.rotation), 0f, 0.01f);
        }

        [Fact]
        public void APushMovesTheNinjaForPushTimeThenEnds() {
            StartLevel(1);
            Vector3 before = Ninja(0).position;
            var push = Ninja(0).GetComponent<PushNinja>();
            ((IPushable)push).Push(Vector3.right, new PushSettings { pushTime = 0.5f, speed = 4f });

            PlayerLoop.Seconds(0.4f);
            Assert.True(push.IsPushing);
            PlayerLoop.Seconds(0.2f);
            Assert.False(push.IsPushing);
            Assert.InRange(Ninja(0).position.x - before.x, 1.9f, 2.1f);
        }

        [Fact]
        public void AStuckNinjaStaysOnTheObjectWhateverTheJoystickSaysUntilReleased() {
            StartLevel(1);
            Transform pad = Make.Object("Pad", null, new Vector3(2f, 0f, -4f)).transform;
            Singleton<NinjaCache>.Instance.GetStickNinja(0).StickToObject(pad);

            Steer(new Vector2(260f, 400f), 0.5f);
            Assert.Equal(pad.position, Ninja(0).position);

            Singleton<MinionManager>.Instance.StopAllStickingToObject();
            Steer(new Vector2(260f, 400f), 0.5f);
            Assert.True(Ninja(0).position.z > pad.position.z + 1f);
        }
    }
}
