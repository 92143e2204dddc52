using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// Noise makers (J28), doors with their levers, steppers and sparks (J29) and the monument puzzle
    /// (J30) in the Host's level scenes, and the rules they rest on.
    public class DoorNoiseTests : GameTest {
        const string Knob = "HUD/MinionControl/JoystickBase/Joystick";

        static GameObject Find(string path) {
            return Commands.Find(path);
        }

        /// The knob sits at screen (260, 240); a drag to a point holds it there for that long.
        static void Steer(Vector2 to, float seconds) {
            Commands.Drag(Find(Knob), to, seconds);
        }

        static Transform Ninja(int id) {
            return Find("Ninja" + id).transform;
        }

        /// Walks the current ninja to a point with the joystick: north is up on the screen and east
        /// right, the knob pushed further the further the point is, in short pushes until it is there.
        internal static void WalkTo(int id, Vector3 point) {
            for (int i = 0; i < 60; i++) {
                Vector3 way = point - Ninja(id).position;
                way.y = 0f;
                if (way.magnitude < 0.3f) return;
                Vector3 push = way.normalized * 120f * Mathf.Clamp(way.magnitude / 3f, 0.25f, 1f);
                Steer(new Vector2(260f + push.x, 240f + push.z), 0.15f);
                PlayerLoop.Seconds(0.2f);
            }
        }

        /// Makes the yellow ninja (2), whose action is the pacify pulse, the current one by dragging
        /// the two heads before it off the wheel.
        static void LeadYellow() {
            for (int other = 0; other < 2; other++) {
                Commands.Drag(Find("Area" + other), new Vector2(1250f, 650f), 0f);
                PlayerLoop.Frames(30);
            }
            Assert.True(Singleton<MinionManager>.Instance.AmICurrent(2));
        }

        /// A hit on a target as a shuriken deals it: the receiver gets the hit.
        static void Hit(string target) {
            Find(target).GetComponent<IMissileReceiver>().GetHit();
        }

        static IDoorActivator Activator(string path) {
            return Find(path).GetComponent<IDoorActivator>();
        }

        static ISmartDoor Door(string path) {
            return Find(path).GetComponent<ISmartDoor>();
        }

        static MonumentState State(Monument monument) {
            return (MonumentState)monument.GetType().GetField("state", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(monument);
        }

        #region J28 Noise makers
        [Fact]
        public void J28_APulseOnTheGongRingsAndOnlyTheGuardsInsideTheRingWalkToIt() {
            StartLevel(2);
            Gong gong = Find("Gong").GetComponent<Gong>();
            NavMeshAgent inside = Find("GuardManager/Guard0").GetComponent<NavMeshAgent>();
            NavMeshAgent outside = Find("GuardManager/Guard1").GetComponent<NavMeshAgent>();

            // The yellow ninja stands by the gong's south side and pulses while guard 0 walks north,
            // away from it. The guards are to hear the gong, not to see the ninja: the ninjas are
            // made undetectable, as the debug tools do.
            Singleton<MinionManager>.Instance.SetDetectable(false);
            LeadYellow();
            Ninja(2).position = gong.transform.position + new Vector3(0f, 0f, -2f);
            for (int i = 0; i < 1200 && !(inside.destination.z > 7f && inside.transform.position.z > 3f); i++) PlayerLoop.Frame();
            Vector3 insideStart = inside.transform.position;
            float outsideStart = Vector3.Distance(outside.transform.position, gong.transform.position);
            Commands.Click(Find("ActionButton"));
            // The pulse meets the gong at the next physics step.
            PlayerLoop.Frames(2);

            Assert.True(gong.audioSource.isPlaying);
            NoiseLampEffect ring = System.Array.Find(UnityEngine.Object.FindObjectsOfType<NoiseLampEffect>(), r => r.enabled && r.transform.localScale.x == Noise.GongNoiseSize);
            Assert.NotNull(ring);
            Assert.Equal(Noise.GongNoiseSize, ring.transform.localScale.x);
            Assert.Equal(gong.noisePosition.position.x, ring.transform.position.x, 3);

            // The guard stops, looks at the noise, then walks to the spot the gong gave it.
            PlayerLoop.Seconds(4f);
            Vector3 walkTo = inside.destination;
            Assert.Contains(gong.walkPositions, p => Vector3.Distance(p.position, walkTo) < 0.1f);
            Assert.True(Vector3.Distance(inside.transform.position, walkTo) < Vector3.Distance(insideStart, walkTo) - 1f);
            Assert.DoesNotContain(gong.walkPositions, p => Vector3.Distance(p.position, outside.destination) < 3f);
            Assert.True(Vector3.Distance(outside.transform.position, gong.transform.position) > outsideStart - 1f);
        }

        /// J28, the sign: yellow's pulse beside it rings it, and the nearest guard walks to one of
        /// its walk positions.
        [Fact]
        public void J28_APulseOnTheSignSendsTheNearestGuardToItsWalkPositions() {
            StartLevel(2);
            Singleton<MinionManager>.Instance.SetDetectable(false);
            Marquis sign = Find("Marquis").GetComponent<Marquis>();
            NavMeshAgent guard = Find("GuardManager/Guard0").GetComponent<NavMeshAgent>();
            LeadYellow();
            Ninja(2).position = Noise.MarquisPosition + new Vector3(0f, 0f, -2f);
            Commands.Click(Find("ActionButton"));
            PlayerLoop.Seconds(4f);
            Assert.Contains(sign.walkPositions, p => Vector3.Distance(p.position, guard.destination) < 0.1f);
        }

        /// J28, the loveable lamp: yellow's pulse beside it starts its sound and its rings; the guard
        /// they call dances for it while it sounds, then walks its route again.
        [Fact]
        public void J28_ALoveableLampMakesAGuardDanceThenGoBackToItsRoute() {
            StartLevel(2);
            Singleton<MinionManager>.Instance.SetDetectable(false);
            GameObject guard = Find("GuardManager/Guard1");
            LeadYellow();
            Ninja(2).position = Noise.ContinuousNoiseMakerPosition + new Vector3(0f, 0f, -2f);
            Commands.Click(Find("ActionButton"));
            var love = guard.GetComponent<LoveGuard>();
            for (int i = 0; i < 900 && !love.enabled; i++) PlayerLoop.Frame();
            Assert.True(love.enabled);
            for (int i = 0; i < 900 && !guard.GetComponent<PatrolGuard>().enabled; i++) PlayerLoop.Frame();
            Assert.False(love.enabled);
            Assert.True(guard.GetComponent<PatrolGuard>().enabled);
        }

        /// Each guard the gong calls gets a spot of its own; when all are taken the next one is sent
        /// to the noise point itself, and a spot given back can be handed out again.
        [Fact]
        public void GongHandsOutEachWalkSpotOnceThenItsNoisePoint() {
            SceneManager.LoadScene(LevelScene.Name(2));
            PlayerLoop.Frame();
            Gong gong = Find("Gong").GetComponent<Gong>();

            Transform first = gong.GetWalkPosition(null, Vector3.zero);
            Transform second = gong.GetWalkPosition(null, Vector3.zero);
            Transform third = gong.GetWalkPosition(null, Vector3.zero);
            Assert.Equal(new[] { first, second, third }, gong.walkPositions);
            Assert.Same(gong.noisePosition, gong.GetWalkPosition(null, Vector3.zero));

            gong.DiscardNoisePosition(gong.noisePosition, null);
            gong.DiscardNoisePosition(second, null);
            Assert.Same(second, gong.GetWalkPosition(null, Vector3.zero));
            Assert.Same(gong.noisePosition, gong.GetWalkPosition(null, Vector3.zero));
        }

        /// The likeable lamp gives each guard it calls a walk spot of its own, and its noise point
        /// when all are taken; a guard that gives the noise point back is given it again.
        [Fact]
        public void ALampsNoisePointGivenBackIsHandedOutAgain() {
            SceneManager.LoadScene(LevelScene.Name(2));
            PlayerLoop.Frame();
            SingleNoiseMaker lamp = Find("SingleNoiseMaker").GetComponent<SingleNoiseMaker>();
            INotice guard0 = Find("GuardManager/Guard0").GetComponent<NoticeGuard>();
            INotice guard1 = Find("GuardManager/Guard1").GetComponent<NoticeGuard>();

            Assert.Contains(lamp.GetWalkPosition(null, Vector3.zero), lamp.walkPositions);
            Assert.Contains(lamp.GetWalkPosition(guard1, Vector3.zero), lamp.walkPositions);
            Assert.Same(lamp.noisePosition, lamp.GetWalkPosition(guard0, Vector3.zero));
            lamp.DiscardNoisePosition(lamp.noisePosition, guard0);
            Assert.Same(lamp.noisePosition, lamp.GetWalkPosition(guard0, Vector3.zero));
        }
        #endregion

        #region J29 Doors, levers, steppers, sparks
        [Fact]
        public void J29_ALeverPulledInItsZoneAndAStepperStoodOnOpenTheirDoors() {
            StartLevel(2);
            IDoorActivator lever = Activator("Lever");
            IDoorActivator stepper = Activator("Stepper");

            // The lever: walk into its zone, where the action button pulls it; its spark opens the door.
            WalkTo(0, Doors.LeverPosition + new Vector3(1f, 0f, 1f));
            Assert.True(Find("ActionButton/LeverSymbol").activeSelf);
            Commands.Click(Find("ActionButton"));
            Assert.True(lever.Enabled);
            Assert.True(lever.IsEnabling);
            Assert.False(Door("LeverDoor").IsOpen);
            PlayerLoop.Seconds(3f);
            Assert.True(Door("LeverDoor").IsOpen);
            Assert.False(lever.IsTransitioning);

            // The stepper: its gate opens at once, its door when the spark arrives; stepping off closes both.
            WalkTo(0, Doors.StepperPosition);
            Assert.True(stepper.Enabled);
            Assert.True(Door("StepperGate").IsOpen);
            PlayerLoop.Seconds(3f);
            Assert.True(Door("StepperDoor").IsOpen);
            WalkTo(0, Doors.StepperPosition + new Vector3(5f, 0f, 0f));
            PlayerLoop.Seconds(2f);
            Assert.False(stepper.Enabled);
            Assert.False(Door("StepperGate").IsOpen);
            Assert.False(Door("StepperDoor").IsOpen);
            Assert.True(Door("LeverDoor").IsOpen);
        }

        /// A closed door keeps the leader steered into it out of the room behind it; once yellow, left
        /// on the stepper, has opened it, the same push walks the leader in.
        [Fact]
        public void AClosedDoorStopsANinjaUntilItsStepperOpensIt() {
            StartLevel(2);
            Commands.Drag(Find("Area2"), new Vector2(1250f, 650f), 0f);
            PlayerLoop.Frames(30);
            Vector3 north = Doors.StepperDoorPosition + new Vector3(0f, 0f, 2.5f);
            Ninja(0).position = north;
            Steer(new Vector2(260f, 120f), 2f);
            Assert.False(InRoom(Ninja(0).position));

            Ninja(2).position = Doors.StepperPosition;
            PlayerLoop.Seconds(3f);
            Assert.True(Door("StepperDoor").IsOpen);
            Ninja(0).position = north;
            Steer(new Vector2(260f, 120f), 2f);
            Assert.True(InRoom(Ninja(0).position));
        }

        /// Pink, left south of the closed lever door and brought back onto the wheel, walks round the
        /// door's end to yellow north of it instead of sticking where it touches the door.
        [Fact]
        public void AFollowerRejoiningRoundAClosedDoorReachesTheLeader() {
            StartLevel(2);
            Commands.Drag(Find("Area1"), new Vector2(1250f, 650f), 0f);
            Ninja(0).position = Doors.LeverDoorPosition + new Vector3(0f, 0f, -3f);
            PlayerLoop.Frames(5);
            Commands.Drag(Find("Area0"), new Vector2(1250f, 650f), 0f);
            Ninja(2).position = Doors.LeverDoorPosition + new Vector3(0f, 0f, 3f);
            PlayerLoop.Seconds(1f);

            Commands.Drag(Find("Head0"), new Vector2(1560f, 330f), 0f);
            PlayerLoop.Seconds(6f);
            Assert.InRange(Vector3.Distance(Ninja(0).position, Ninja(2).position), 0f, 2f);
        }

        static bool InRoom(Vector3 position) {
            return position.x > 10.5f && position.z < Doors.StepperDoorPosition.z;
        }

        /// The dispatch stepper's line glow widens while the leader stands on it and thins when it
        /// steps off; by the stepper's door, the neon sign lights with its hum while the leader is under
        /// it.
        [Fact]
        public void TheLineGlowAndTheNeonSignLightWhileTheLeaderIsThere() {
            StartLevel(4);
            var glow = Find("Stepper").GetComponent<LineRenderer>();
            Assert.Equal(0.02f, glow.startWidth);
            WalkTo(0, Doors.StepperPosition);
            Assert.Equal(0.1f, glow.startWidth);
            WalkTo(0, Doors.StepperPosition + new Vector3(5f, 0f, 0f));
            PlayerLoop.Seconds(2f);
            Assert.Equal(0.02f, glow.startWidth);

            StartLevel(2);
            var neon = Find("NeonSign").GetComponent<NeonJeremy>();
            WalkTo(0, Doors.NeonPosition);
            Assert.True(neon.enabled);
            Assert.True(Find("NeonSign").GetComponent<AudioSource>().isPlaying);
            WalkTo(0, Doors.NeonPosition + new Vector3(0f, 0f, 3f));
            Assert.False(neon.enabled);
        }

        /// A guard's light sweeping over the stepper presses nothing: its volumes meet only ninjas.
        [Fact]
        public void AGuardsLightOverTheStepperPressesNothing() {
            StartLevel(2);
            Singleton<MinionManager>.Instance.SetDetectable(false);
            Transform guard = Find("GuardManager/Guard1").transform;
            guard.position = Doors.StepperPosition + new Vector3(0f, 0f, -3f);
            guard.rotation = Quaternion.identity;
            PlayerLoop.Seconds(0.5f);
            Assert.False(Activator("Stepper").Enabled);
        }

        /// The pulse's sphere reaching into the lever's zone is no ninja in it: after a pulse near the
        /// lever, the action button pulses again and leaves the lever off.
        [Fact]
        public void APulseNearTheLeverLeavesItsZoneToTheNinjas() {
            StartLevel(2);
            LeadYellow();
            Ninja(2).position = Doors.LeverPosition + new Vector3(4f, 0f, 0f);
            PlayerLoop.Frames(2);
            Commands.Click(Find("ActionButton"));
            PlayerLoop.Seconds(2f);
            Assert.False(Find("ActionButton/LeverSymbol").activeSelf);
            Commands.Click(Find("ActionButton"));
            PlayerLoop.Frames(2);
            Assert.False(Activator("Lever").Enabled);
        }

        /// A shuriken hit on the lever's target flips it: off, its door closes; on again, its spark
        /// runs again and the door opens.
        [Fact]
        public void AMissileHitOnTheLeversTargetTogglesItAndItsDoorFollows() {
            StartLevel(2);
            IDoorActivator lever = Activator("Lever");
            lever.Enabled = true;
            PlayerLoop.Seconds(3f);
            Assert.True(Door("LeverDoor").IsOpen);

            Hit("Lever/MissileTarget");
            Assert.False(lever.Enabled);
            PlayerLoop.Seconds(1.5f);
            Assert.False(Door("LeverDoor").IsOpen);

            Hit("Lever/MissileTarget");
            Assert.True(lever.Enabled);
            PlayerLoop.Seconds(3f);
            Assert.True(Door("LeverDoor").IsOpen);
        }

        /// Stepping off before the spark has arrived puts the spark back unspent: the door never
        /// opens, and the pool hands the same spark out again.
        [Fact]
        public void AStepperLeftBeforeItsSparkArrivesLeavesTheDoorShut() {
            StartLevel(2);
            IDoorActivator stepper = Activator("Stepper");
            stepper.Enabled = true;
            PlayerLoop.Seconds(0.3f);
            SparkEffectLEGACY spark = UnityEngine.Object.FindObjectOfType<SparkEffectLEGACY>();
            Assert.True(spark.GetComponent<SparkAgent>().enabled);

            stepper.Enabled = false;
            Assert.False(spark.GetComponent<SparkAgent>().enabled);
            PlayerLoop.Seconds(3f);
            Assert.False(Door("StepperDoor").IsOpen);
            Assert.Same(spark, Singleton<EffectsPool>.Instance.Claim<SparkEffectLEGACY>());
        }

        /// A lever already on is out of reach: a press in its zone goes to the ninja's skill.
        [Fact]
        public void TheActionButtonLeavesAPulledLeverAloneAndPressesTheSkill() {
            StartLevel(2);
            WalkTo(0, Doors.LeverPosition + new Vector3(1f, 0f, 1f));
            Commands.Click(Find("ActionButton"));
            Assert.False(Find("ActionButton/LeverSymbol").activeSelf);

            Find("ActionButton").GetComponent<ActionButtonManager>().OnPointerDown(null);
            Assert.True(Singleton<InputEventManager>.Instance.isClickingActionButton);
            Assert.True(Activator("Lever").Enabled);
        }
        #endregion

        #region J30 Monument
        [Fact]
        public void J30_PulsesMakeTheMonumentEmergeThenTurnItsRevolverAQuarter() {
            StartLevel(4);
            Monument monument = Find("Monument").GetComponent<Monument>();
            Transform revolver = Find("Monument/Revolver").transform;
            Assert.Equal(MonumentState.Hidden, State(monument));

            // The yellow ninja pulses by the first target: the monument rises, opening its path.
            LeadYellow();
            WalkTo(2, MonumentArea.ShowNextTargetPosition + new Vector3(0f, 0f, -1.5f));
            Commands.Click(Find("ActionButton"));
            Assert.Equal(MonumentState.Emerging, State(monument));
            Assert.True(Find("MonumentPath").activeSelf);
            Assert.False(Find("MonumentCover").activeSelf);
            PlayerLoop.Seconds(4f);
            Assert.Equal(MonumentState.Active, State(monument));

            // By the second target a pulse turns the revolver a quarter.
            PlayerLoop.Seconds(2f);
            WalkTo(2, MonumentArea.RotateTargetPosition + new Vector3(0f, 0f, -1.5f));
            Commands.Click(Find("ActionButton"));
            Assert.Equal(MonumentState.Rotating, State(monument));
            PlayerLoop.Seconds(2.5f);
            Assert.Equal(MonumentState.Active, State(monument));
            Assert.Equal(90f, revolver.localEulerAngles.y, 1);
        }

        /// Hits while the monument emerges are dropped, not kept for later; a reset turns a turned
        /// revolver back to the start.
        [Fact]
        public void TheMonumentDropsHitsWhileEmergingAndResetTurnsItBack() {
            StartLevel(4);
            Monument monument = Find("Monument").GetComponent<Monument>();
            Transform revolver = Find("Monument/Revolver").transform;
            Hit("MonumentShowNext");
            PlayerLoop.Frame();
            Hit("MonumentShowNext");
            for (int i = 0; i < 300 && State(monument) != MonumentState.Active; i++) PlayerLoop.Frame();
            PlayerLoop.Frame();
            Assert.Equal(MonumentState.Active, State(monument));
            Assert.Equal("ShowMonumentFirst", Find("Monument").GetComponent<Animation>().clip.name);

            Hit("MonumentRotate");
            PlayerLoop.Seconds(2.5f);
            Assert.Equal(90f, revolver.localEulerAngles.y, 1);
            monument.Reset();
            PlayerLoop.Seconds(2.5f);
            Assert.Equal(MonumentState.Active, State(monument));
            Assert.Equal(0f, revolver.localEulerAngles.y, 1);
        }
        #endregion
    }
}
