using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// The turquoise ninja's shuriken (J13) and the yellow ninja's pacify pulse, with ghost mode and
    /// stop time (J14), as a player uses them in the Host's level scene.
    public class SkillTests : GameTest {
        static GameObject Ninja(int id) {
            return Commands.Find("Ninja" + id);
        }

        /// Makes a ninja the current one by dragging the heads ahead of it off the wheel.
        internal static GameObject Lead(int id) {
            for (int other = 0; other < id; other++) {
                Commands.Drag(Commands.Find("Area" + other), new Vector2(1250f, 650f), 0f);
                PlayerLoop.Frames(30);
            }
            Assert.Equal(id, Singleton<DragManager>.Instance.CurrentNinja);
            return Ninja(id);
        }

        internal static void Press(bool down) {
            GameObject button = Commands.Find("ActionButton");
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(1780f, 520f) };
            if (down) ExecuteEvents.Execute(button, data, ExecuteEvents.pointerDownHandler);
            else ExecuteEvents.Execute(button, data, ExecuteEvents.pointerUpHandler);
        }

        /// A short tap on the action button: the current ninja's skill fires at once.
        static void Tap() {
            Press(true);
            PlayerLoop.Frames(2);
            Press(false);
        }

        static bool Hit(string target) {
            return Commands.Find(target).GetComponent<Shrub>().enabled;
        }

        [Fact]
        public void J13_AimingLocksTheNearestTargetAndTheThrowHitsIt() {
            StartLevel(1);
            GameObject ninja = Lead(1);
            // A short step up and to the right on screen turns it toward the near target.
            Commands.Drag(Commands.Find("Joystick"), new Vector2(315f, 325f), 0.2f);
            PlayerLoop.Seconds(0.5f);

            Press(true);
            PlayerLoop.Frames(10);
            var aim = ninja.GetComponentInChildren<AimShuriken>();
            Assert.True(aim.enabled);
            Assert.Same(Commands.Find("TargetNear").transform, aim.target);

            Press(false);
            PlayerLoop.Frames(2);
            Assert.False(aim.enabled);
            PlayerLoop.Seconds(0.5f);
            Assert.True(Hit("TargetNear"));
            Assert.False(Hit("TargetFar"));
        }

        /// Turquoise set down south of a target, a short step north turning it toward the target,
        /// and its shuriken aimed and thrown.
        internal static void ThrowAt(Vector3 target) {
            Lead(1).transform.position = target + new Vector3(0f, 0f, -3.5f);
            Commands.Drag(Commands.Find("Joystick"), new Vector2(260f, 340f), 0.2f);
            PlayerLoop.Seconds(0.5f);
            Press(true);
            PlayerLoop.Frames(10);
            Press(false);
            PlayerLoop.Seconds(0.5f);
        }

        /// J33: a shuriken's hit plays the impact its receiver gives: electricity on the lever, a
        /// ping on the monument's target.
        [Fact]
        public void J33_AShurikenHitPlaysItsReceiversImpact() {
            StartLevel(4);
            ThrowAt(MonumentArea.ShowNextTargetPosition);
            AudioSource impact = Commands.Find("WorldAudio/Impact").GetComponent<AudioSource>();
            Assert.Equal("PingImpact", impact.clip.name);
            Assert.True(impact.isPlaying);

            StartLevel(4);
            ThrowAt(Doors.LeverPosition + new Vector3(0f, 1f, 0f));
            impact = Commands.Find("WorldAudio/Impact").GetComponent<AudioSource>();
            Assert.Equal("ElectricityImpact", impact.clip.name);
        }

        [Fact]
        public void J14_PacifyHitsReceiversInItsRadiusAndGhostAndStopTimeWearOff() {
            StartLevel(1);
            Lead(2);

            Tap();
            PlayerLoop.Frames(5);
            Assert.True(Hit("TargetNear"));
            Assert.False(Hit("TargetFar"));

            // Where yellow's button stops time, the guards walk and the bombs roll at about a tenth of
            // their speed, then at full speed again.
            StartLevel(3);
            Lead(2);
            var guard = Commands.Find("Guard0").GetComponent<UnityEngine.AI.NavMeshAgent>();
            var bomb = Commands.Find("WeakBombManager/WeakBomb0").GetComponent<UnityEngine.AI.NavMeshAgent>();
            float guardSpeed = guard.speed;
            Tap();
            PlayerLoop.Seconds(1f);
            Assert.True(GuardTime.deltaTime < 0.2f * Time.unscaledDeltaTime);
            Assert.InRange(guard.speed, 0.05f * guardSpeed, 0.15f * guardSpeed);
            Assert.InRange(bomb.speed, 0.1f, 0.35f);
            PlayerLoop.Seconds(4f);
            Assert.Equal(Time.unscaledDeltaTime, GuardTime.deltaTime, 4);
            Assert.Equal(guardSpeed, guard.speed, 3);
            Assert.InRange(bomb.speed, 1.9f, 2.6f);

            // Where turquoise's button is ghost mode, it hides the ninja from detection for its time.
            StartLevel(2);
            var detectable = Lead(1).GetComponentInChildren<IDetectable>();
            Tap();
            PlayerLoop.Seconds(1f);
            Assert.False(detectable.IsDetectable);
            PlayerLoop.Seconds(3f);
            Assert.True(detectable.IsDetectable);
        }
    }
}
