using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// The ninja wheel (J09), the dash (J12), death (J15) and checkpoints (J16) as a player uses them
    /// in the Host's level scene, and the rules of the wheel's containers and of respawning at the
    /// checkpoints the ninjas passed.
    public class WheelDeathTests : GameTest {
        static DragManager Wheel {
            get { return Singleton<DragManager>.Instance; }
        }

        static CheckpointManager Checkpoints {
            get { return Singleton<CheckpointManager>.Instance; }
        }

        static Vector3 Position(string path) {
            return Commands.Find(path).transform.position;
        }

        static void Drag(string path, float x, float y, float holdSeconds = 0f) {
            Commands.Drag(Commands.Find(path), new Vector2(x, y), holdSeconds);
        }

        /// Steers the current ninja with the joystick (its base at (260, 240) on screen) toward a
        /// screen direction, for that many seconds.
        static void Walk(float dx, float dy, float seconds) {
            Drag("Joystick", 260f + dx, 240f + dy, seconds);
            PlayerLoop.Seconds(0.5f);
        }

        [Fact]
        public void J09_DraggingAHeadOffTheWheelLeavesItsNinjaBehindAndDraggingItBackRegroups() {
            StartLevel(1);
            Assert.Equal(0, Wheel.CurrentNinja);

            // Dragged off the wheel, the pink head goes to container 0 and turquoise leads.
            Drag("Area0", 1250f, 650f);
            PlayerLoop.Frames(30);
            Assert.Equal(new List<int> { 1, 2 }, Wheel.ActiveNinjas);
            Assert.Equal(1, Wheel.FirstContainerNinjasCount);
            Assert.Equal(Position("Container0/Slot0"), Position("Head0"));
            Assert.True(Commands.Find("Ninja1").GetComponent<LogicMinion>().IsActivated);

            // The group walks on and pink stays where it was left.
            Vector3 pink = Position("Ninja0");
            Walk(0f, 100f, 1f);
            Assert.True(Vector3.Distance(pink, Position("Ninja0")) < 0.5f);
            Assert.True(Position("Ninja1").z > pink.z + 2f);

            // Dragged back onto its spot, the head rejoins the wheel behind the current ninja.
            Drag("Head0", 1560f, 330f);
            PlayerLoop.Frames(30);
            Assert.True(Wheel.AreAllNinjasInGroup);
            Assert.Equal(new List<int> { 1, 2, 0 }, Wheel.ActiveNinjas);
            Assert.Equal(Position("Area0"), Position("Head0"));
        }

        [Fact]
        public void J12_HoldingTheActionButtonSlowsTimeAndReleasingDashesTheGroupForward() {
            StartLevel(1);
            GameObject button = Commands.Find("ActionButton");
            var press = new PointerEventData(EventSystem.current) { position = new Vector2(1780f, 520f) };
            Vector3 pink = Position("Ninja0");
            Vector3 turquoise = Position("Ninja1");

            ExecuteEvents.Execute(button, press, ExecuteEvents.pointerDownHandler);
            PlayerLoop.Seconds(0.3f);
            Assert.Equal(0.3f, Time.timeScale, 2);
            Assert.True(Singleton<InputEventManager>.Instance.isClickingActionButton);

            ExecuteEvents.Execute(button, press, ExecuteEvents.pointerUpHandler);
            PlayerLoop.Seconds(1f);
            Assert.Equal(1f, Time.timeScale);
            Vector3 forward = Commands.Find("Ninja0").transform.forward;
            Assert.True(Vector3.Dot(Position("Ninja0") - pink, forward) >= 1.5f);
            Assert.True(Vector3.Distance(Position("Ninja1"), turquoise) > 1f);
            // The followers that dashed along are back on their layer; the minion colliders, which
            // the robots' sight meets, keep theirs.
            Assert.Equal(Ninjas.FollowerLayer, Commands.Find("Ninja1").layer);
            Assert.Equal(Ninjas.MinionLayer, Commands.Find("Ninja0/MinionCollider").layer);
        }

        /// With one finger on the floating joystick, a second on the action button hands the first
        /// to the aim joystick: moving it to the right turns the aim there, and the dash goes east.
        [Fact]
        public void J12_TheAimJoystickTakesTheJoysticksFingerAndTheDashGoesWhereItPoints() {
            StartLevel(1);
            Commands.Click(Commands.Find("HUD/SettingsButton"));
            PlayerLoop.Seconds(0.5f);
            Commands.Click(Commands.Find("HUD/Settings/VisibleJoystick"));
            Commands.Click(Commands.Find("HUD/Settings/Close"));
            GameObject finger = Commands.Find("HUD/MinionControl/FloatingArea");
            GameObject button = Commands.Find("ActionButton");
            Vector3 pink = Position("Ninja0");

            Commands.Down(finger);
            Commands.Down(button);
            Commands.Move(finger, new Vector2(1800f, 540f));
            PlayerLoop.Frames(30);
            Assert.True(Singleton<AimJoystick>.Instance.enabled);
            Commands.Up(button);
            PlayerLoop.Seconds(0.7f);
            Commands.Up(finger);
            Assert.True(Position("Ninja0").x - pink.x > 3f);
        }

        [Fact]
        public void J15_WalkingIntoTheToxicPoolKillsTheNinjaAndRestartsTheLevel() {
            StartLevel(1);
            var death = Commands.Find("Ninja0").GetComponent<DeathMinion>();

            // East from the spawn to the pool at (13, 0, 0).
            Walk(100f, 45f, 3f);
            Assert.True(death.enabled);
            Assert.Equal("DeathNinja0", Commands.Find("UIAudio/Ninja").GetComponent<AudioSource>().clip.name);
            PlayerLoop.Frames(10);
            Assert.False(Singleton<GameplayManager>.Instance.IsPlaying);
            Assert.True(Commands.Find("Ninja1").GetComponent<DeathMinion>().enabled);
        }

        [Fact]
        public void J16_TheCurrentNinjaReachingACheckpointMapsTheWheelsNinjasToIt() {
            StartLevel(1);
            var first = Commands.Find("Checkpoint0").GetComponent<GenericCheckpoint>();
            var second = Commands.Find("Checkpoint1").GetComponent<GenericCheckpoint>();
            Assert.Same(first, Checkpoints.CheckpointMap[2]);

            // Yellow is left behind; pink leads turquoise through checkpoint 1 at (3, 0, 3).
            Drag("Area2", 1250f, 650f);
            Walk(30f, 100f, 2.2f);
            Assert.Same(second, Checkpoints.CheckpointMap[0]);
            Assert.Same(second, Checkpoints.CheckpointMap[1]);
            Assert.Same(first, Checkpoints.CheckpointMap[2]);
            Assert.True(Commands.Find("Checkpoint1/Glyph0").activeSelf);
            Assert.False(Commands.Find("Checkpoint0/Glyph0").activeSelf);
            Assert.True(Commands.Find("Checkpoint0/Glyph2").activeSelf);
            Assert.True(second.IsActivated);
        }

        /// Both containers taken leaves one head on the wheel: a drag off it is refused and the head
        /// goes back to its spot, still leading. A tap on a container swaps its group with the wheel's.
        [Fact]
        public void TheLastHeadStaysOnTheWheelAndAContainerTapSwapsTheGroups() {
            StartLevel(1);
            Drag("Area0", 1250f, 650f);
            Drag("Area1", 1250f, 650f);
            Assert.Equal(1, Wheel.FirstContainerNinjasCount);
            Assert.Equal(1, Wheel.SecondContainerNinjasCount);

            Drag("Area2", 1250f, 650f);
            PlayerLoop.Frames(30);
            Assert.Equal(new List<int> { 2 }, Wheel.ActiveNinjas);
            Assert.False(Wheel.IsOperating);
            Assert.Equal(Position("Area2"), Position("Head2"));

            Commands.Click(Commands.Find("Container1"));
            Assert.Equal(new List<int> { 1 }, Wheel.ActiveNinjas);
            Assert.True(Wheel.HasContainerNinja(1, 2));
            Assert.True(Commands.Find("Ninja1").GetComponent<LogicMinion>().IsActivated);
            Assert.False(Commands.Find("Ninja2").GetComponent<LogicMinion>().IsActivated);
        }

        /// A second tap on the same head within the double-tap time keeps that ninja alone on the
        /// wheel and sends all the others together into one container; a tap after the time only
        /// selects.
        [Fact]
        public void ADoubleTapSendsTheOthersIntoOneContainerOnlyWithinItsTime() {
            StartLevel(1);
            Commands.Click(Commands.Find("Area1"));
            PlayerLoop.Seconds(0.5f);
            Commands.Click(Commands.Find("Area1"));
            Assert.Equal(1, Wheel.CurrentNinja);
            Assert.True(Wheel.AreAllNinjasInGroup);

            Commands.Click(Commands.Find("Area1"));
            Assert.Equal(new List<int> { 1 }, Wheel.ActiveNinjas);
            Assert.Equal(2, Wheel.FirstContainerNinjasCount);
            Assert.True(Wheel.HasContainerNinja(0, 0));
            Assert.True(Wheel.HasContainerNinja(0, 2));
        }

        /// Splitting a full container, as the monument does, leaves one head in each container and
        /// the wheel free for the next drag.
        [Fact]
        public void SplittingAFullContainerLeavesTheWheelFreeToDrag() {
            StartLevel(1);
            Commands.Click(Commands.Find("Area0"));
            Commands.Click(Commands.Find("Area0"));
            Assert.Equal(2, Wheel.FirstContainerNinjasCount);

            Wheel.SeparateContainersExternal();
            Assert.Equal(1, Wheel.FirstContainerNinjasCount);
            Assert.Equal(1, Wheel.SecondContainerNinjasCount);
            Assert.False(Wheel.IsOperating);
        }

        /// The current ninja walking into a ninja left behind picks up that ninja's whole container.
        [Fact]
        public void WalkingIntoANinjaLeftBehindPicksItsGroupUp() {
            StartLevel(1);
            Commands.Click(Commands.Find("Area0"));
            PlayerLoop.Seconds(0.2f);
            Commands.Click(Commands.Find("Area0"));
            Assert.Equal(2, Wheel.FirstContainerNinjasCount);

            Walk(0f, 100f, 0.8f);
            Vector3 turquoise = Position("Ninja1");
            Vector3 away = Position("Ninja0");
            Assert.True(Vector3.Distance(away, turquoise) > 2f);

            // Back south-west to turquoise.
            Walk((turquoise.x - away.x) * 20f, (turquoise.z - away.z) * 20f, Vector3.Distance(away, turquoise) / 5f);
            Assert.True(Wheel.AreAllNinjasInGroup);
            Assert.Equal(0, Wheel.CurrentNinja);
        }

        /// The leader walked over the gap in the floor drops into the hole below and dies by the
        /// fall; respawned at its checkpoint, it stands on the floor again.
        [Fact]
        public void ANinjaWalkedOverTheHoleFallsInAndRespawnsStandingOnTheFloor() {
            StartLevel(1);
            Commands.Find("Ninja0").transform.position = new Vector3(12f, 0f, 13.5f);
            var death = Commands.Find("Ninja0").GetComponent<DeathMinion>();
            Walk(0f, 100f, 0.8f);
            Assert.True(Position("Ninja0").y < -1f);
            Assert.True(death.enabled);

            for (int i = 0; i < 600 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            PlayerLoop.Seconds(2f);
            Assert.Equal(0f, Position("Ninja0").y, 2);
        }

        /// J16, turquoise's own checkpoint: in level 5 it starts held in a vat there and climbs out
        /// once the leader walks in; in level 2 it falls in there, and a death before the leader
        /// got it out holds it there again.
        [Fact]
        public void J16_TurquoiseStartsApartAtItsOwnCheckpointInAVatOrFallingIn() {
            StartLevel(5);
            Assert.IsType<IndividualCheckpoint>(Checkpoints.CheckpointMap[1]);
            Assert.IsType<GenericCheckpoint>(Checkpoints.CheckpointMap[0]);
            var vat = Commands.Find("Ninja1").GetComponent<VatNinja>();
            Assert.True(vat.enabled);
            Assert.Equal(Position("IndividualCheckpoint/TurcusSpawn"), Position("Ninja1"));
            Commands.Find("Ninja0").transform.position = Host.Checkpoints.IndividualPosition + new Vector3(0f, 0f, 3f);
            Walk(0f, -100f, 0.5f);
            for (int i = 0; i < 180 && vat.enabled; i++) PlayerLoop.Frame();
            Assert.False(vat.enabled);
            Assert.True(Commands.Find("IndividualCheckpoint").GetComponent<IndividualCheckpoint>().IsActivated);

            StartLevel(2);
            var fall = Commands.Find("Ninja1").GetComponent<FallSpawnNinja>();
            Assert.True(fall.enabled);
            Commands.Find("Ninja0").transform.position = Host.Checkpoints.KillZone;
            for (int i = 0; i < 60 && Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            for (int i = 0; i < 600 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            Assert.Equal(Position("Checkpoint0/HandleNinja0"), Position("Ninja0"));
            Assert.True(fall.enabled);
            Assert.Equal(Position("IndividualCheckpoint/TurcusSpawn"), Position("Ninja1"));
        }

        /// Once the leader got turquoise out of its fall-in, a death respawns it with the others at
        /// checkpoint 0 instead of holding it there again.
        [Fact]
        public void ANinjaOnceOutOfItsOwnCheckpointRespawnsAtTheNextOne() {
            StartLevel(2);
            var fall = Commands.Find("Ninja1").GetComponent<FallSpawnNinja>();
            Commands.Find("Ninja0").transform.position = Host.Checkpoints.IndividualPosition + new Vector3(0f, 0f, 3f);
            Walk(0f, -100f, 0.5f);
            for (int i = 0; i < 180 && fall.enabled; i++) PlayerLoop.Frame();
            Assert.False(fall.enabled);

            Commands.Find("Ninja0").transform.position = Host.Checkpoints.KillZone;
            for (int i = 0; i < 60 && Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            for (int i = 0; i < 600 && !Singleton<GameplayManager>.Instance.IsPlaying; i++) PlayerLoop.Frame();
            Assert.False(fall.enabled);
            Assert.InRange(Vector3.Distance(Position("Checkpoint0/HandleNinja1"), Position("Ninja1")), 0f, 0.1f);
        }

        /// The respawn the checkpoints offer: each ninja is put back at the checkpoint it is mapped
        /// to, and the wheel splits the ninjas that respawn apart (two at checkpoint 1, one at 0).
        [Fact]
        public void RespawningPutsEachNinjaAtItsOwnCheckpointAndSplitsTheWheelByThem() {
            StartLevel(1);
            Drag("Area2", 1250f, 650f);
            Walk(30f, 100f, 2.2f);
            // The walk crossed the focus trigger, whose scripted moment holds the HUD a while.
            UntilUnfrozen();
            Drag("Head2", 1625f, 220f);
            Assert.True(Wheel.AreAllNinjasInGroup);

            Wheel.Reset();
            Assert.Equal(new List<int> { 0, 1 }, Wheel.ActiveNinjas);
            Assert.True(Wheel.HasContainerNinja(0, 2));

            Checkpoints.SpawnWithCurrentCheckpoints();
            Assert.True(Checkpoints.IsSpawning());
            PlayerLoop.Seconds(0.5f);
            Assert.Equal(Position("Checkpoint1/HandleNinja0"), Position("Ninja0"));
            Assert.Equal(Position("Checkpoint1/HandleNinja1"), Position("Ninja1"));
            Assert.Equal(Position("Checkpoint0/HandleNinja2"), Position("Ninja2"));
            PlayerLoop.Seconds(1f);
            Assert.False(Checkpoints.IsSpawning());
        }
    }
}
