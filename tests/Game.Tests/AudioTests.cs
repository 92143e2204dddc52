using System.Collections.Generic;
using System.Reflection;
using Host;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// Music and ambient audio per scene (J32) and the characters' sounds (J33), as the Host's scenes
    /// hold them. Sound is silent: what is checked is each source's clip, whether it plays, its volume
    /// and pitch, and the mixer's snapshot.
    public class AudioTests : GameTest {
        static AudioSource Source(string path) {
            return Commands.Find(path).GetComponent<AudioSource>();
        }

        static string Snapshot() {
            return Commands.Find("Mixer").GetComponent<Audio.MixerOutput>().snapshot;
        }

        /// J32: each scene plays its own music. The menu plays its main and ambient clips; a level
        /// plays its own main, ambient and atmosphere clips, fading in, on the normal mix; slow time
        /// (the dash's charge) moves the mix to the damped snapshot and back; walking the current
        /// ninja through the level's fade trigger ramps the ambience down (0.4 a second) to
        /// silence; back in the menu, the menu's clips play again.
        [Fact]
        public void J32_EachScenePlaysItsOwnMusicAndATriggerFadesTheAmbienceOut() {
            // A first start in this run: the splash has not been shown (a static of SplashScreen).
            typeof(SplashScreen).GetField("isSplashShown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            SceneManager.LoadScene(Scenes.Menu);
            PlayerLoop.Seconds(3.5f);
            Commands.Click(Commands.Find("Language/English"));
            Commands.Click(Commands.Find("Language/Okay"));
            PlayerLoop.Seconds(1f);
            Assert.Equal("MenuMain", Source("Music/Main").clip.name);
            Assert.True(Source("Music/Main").isPlaying);
            Assert.Equal("MenuAmbient", Source("Music/Ambient").clip.name);
            Assert.True(Source("Music/Ambient").isPlaying);

            SceneManager.LoadScene(LevelScene.Name(1));
            PlayerLoop.Seconds(1f);
            AudioSource main = Source("Music/Main");
            AudioSource ambient = Source("Music/Ambient");
            Assert.Equal("Level1Main", main.clip.name);
            Assert.True(main.isPlaying);
            Assert.Equal(0.5f, main.volume, 1);
            Assert.Equal("Level1Ambient", ambient.clip.name);
            Assert.Equal("Level1Atmosphere", Source("Music/Atmosphere").clip.name);
            Assert.Equal("Normal", Snapshot());

            PlayerLoop.Seconds(5f);
            Assert.Equal(0.8f, ambient.volume, 3);

            // Holding the action button charges pink's dash in slow time: the mix moves to the
            // damped snapshot with the time-warp sound, and back when the dash is done.
            GameObject button = Commands.Find("ActionButton");
            var press = new PointerEventData(EventSystem.current) { position = button.transform.position };
            ExecuteEvents.Execute(button, press, ExecuteEvents.pointerDownHandler);
            PlayerLoop.Seconds(0.3f);
            Assert.Equal("Damped", Snapshot());
            Assert.True(Source("UIAudio/TimeWarp").isPlaying);
            ExecuteEvents.Execute(button, press, ExecuteEvents.pointerUpHandler);
            PlayerLoop.Seconds(1f);
            Assert.Equal("Normal", Snapshot());
            Assert.False(Source("UIAudio/TimeWarp").isPlaying);

            Walk(120f, 1.5f);
            Assert.True(Commands.Find("Ninja0").transform.position.z > 0f);
            float volume = ambient.volume;
            Assert.InRange(volume, 0.2f, 0.75f);
            PlayerLoop.Seconds(0.5f);
            Assert.Equal(volume - 0.2f, ambient.volume, 2);
            PlayerLoop.Seconds(2f);
            Assert.False(ambient.isPlaying);
            Assert.True(main.isPlaying);

            SceneManager.LoadScene(Scenes.Menu);
            PlayerLoop.Seconds(1f);
            Assert.Equal("MenuMain", Source("Music/Main").clip.name);
            Assert.True(Source("Music/Main").isPlaying);
        }

        /// Once the game is completed, the menu plays the completed game's clip and no ambience.
        [Fact]
        public void ACompletedGamesMenuPlaysItsOwnClipWithoutAmbience() {
            System.IO.File.WriteAllText(System.IO.Path.Combine(dataDir, "CompletePlayerData.json"), "{ \"currentLanguage\": \"en\", \"gameCompleted\": true }");
            SceneManager.LoadScene(Scenes.Menu);
            PlayerLoop.Seconds(4f);
            Assert.Equal("GameCompletedMenu", Source("Music/Main").clip.name);
            Assert.True(Source("Music/Main").isPlaying);
            Assert.False(Source("Music/Ambient").isPlaying);
        }

        /// Listens to sources: each time one starts, the pitch it starts at, and which started in
        /// turn.
        sealed class Ears : MonoBehaviour {
            public readonly Dictionary<AudioSource, List<float>> starts = new Dictionary<AudioSource, List<float>>();
            public readonly List<AudioSource> order = new List<AudioSource>();
            readonly Dictionary<AudioSource, float> lastTime = new Dictionary<AudioSource, float>();

            public Ears Listen(params AudioSource[] sources) {
                foreach (AudioSource source in sources) {
                    starts[source] = new List<float>();
                    lastTime[source] = float.MaxValue;
                }
                return this;
            }

            void LateUpdate() {
                foreach (AudioSource source in starts.Keys) {
                    if (source.isPlaying && source.time < lastTime[source]) {
                        starts[source].Add(source.pitch);
                        order.Add(source);
                    }
                    lastTime[source] = source.isPlaying ? source.time : float.MaxValue;
                }
            }
        }

        static Ears Listen(params AudioSource[] sources) {
            return new GameObject("Ears").AddComponent<Ears>().Listen(sources);
        }

        /// The noise rings growing or fading now (a ring lasts a second, then goes back to the pool).
        static int NoiseRings() {
            return System.Array.FindAll(Object.FindObjectsOfType<NoiseMinionEffect>(), ring => ring.enabled).Length;
        }

        /// Pushes the level's joystick up by that many pixels and holds it for the seconds given.
        static void Walk(float pixels, float seconds) {
            GameObject joystick = Commands.Find("MinionControl/JoystickBase/Joystick");
            Commands.Drag(joystick, (Vector2)joystick.transform.position + new Vector2(0f, pixels), seconds);
        }

        /// J33: the current ninja's steps sound as its stride passes them. Pushed fully, it runs:
        /// each step sounds on the run source at a random pitch in the ninja's range and leaves a
        /// noise ring on the floor. Pushed slightly, it sneaks: its steps sound on the walk source
        /// and leave no ring. A ninja whose noise is off makes neither.
        [Fact]
        public void J33_RunningStepsSoundAndLeaveNoiseRingsSneakingStepsDoNot() {
            SceneManager.LoadScene(LevelScene.Name(1));
            PlayerLoop.Seconds(6f);
            AudioSource walk = Source("Ninja0/WalkFootstep");
            AudioSource run = Source("Ninja0/RunFootstep");
            // The followers run to keep up; their noise is off (as ghost mode turns it off), so
            // only the leader's rings count, and their steps stay silent.
            foreach (string follower in new[] { "Ninja1", "Ninja2" }) Commands.Find(follower).GetComponent<INoise>().Enabled = false;
            Ears ears = Listen(walk, run, Source("Ninja1/RunFootstep"), Source("Ninja2/RunFootstep"));

            Walk(30f, 2f);
            Assert.InRange(ears.starts[walk].Count, 3, 6);
            Assert.Empty(ears.starts[run]);
            Assert.Equal(0, NoiseRings());

            Walk(120f, 1f);
            Assert.InRange(ears.starts[run].Count, 3, 5);
            foreach (float pitch in ears.starts[run]) Assert.InRange(pitch, 0.85f, 1.15f);
            Assert.NotEqual(ears.starts[run][0], ears.starts[run][1]);
            Assert.True(NoiseRings() > 0);
            Assert.Empty(ears.starts[Source("Ninja1/RunFootstep")]);
            Assert.Empty(ears.starts[Source("Ninja2/RunFootstep")]);
        }

        /// J33: a guard alerted by a ninja running up to it (its steps' noise rings, its halo) plays
        /// its question sound.
        [Fact]
        public void J33_AGuardAlertedByARunningNinjaPlaysItsQuestion() {
            StartLevel(2);
            AudioSource question = Source("Guard0/Audio/Question");
            Ears ears = Listen(question);
            Assert.False(question.isPlaying);

            // Up and to the left, toward guard 0's corner of its route.
            GameObject joystick = Commands.Find("MinionControl/JoystickBase/Joystick");
            Commands.Drag(joystick, (Vector2)joystick.transform.position + new Vector2(-67f, 100f), 3f);
            Assert.NotEmpty(ears.starts[question]);
        }

        /// A guard's steps sound twice per walk cycle while its animator walks (one cycle a second
        /// here), each on one of its three step sources picked at random, never the one before, at
        /// a random pitch between 0.9 and 1.1; standing, it makes none.
        [Fact]
        public void GuardStepsSoundTwicePerWalkCycleAtRandomPitch() {
            SceneManager.LoadScene(LevelScene.Name(2));
            PlayerLoop.Frames(2);
            var steps = new[] { Source("Guard0/Audio/GuardStep1"), Source("Guard0/Audio/GuardStep2"), Source("Guard0/Audio/GuardStep3") };
            Ears ears = Listen(steps);
            var animator = Commands.Find("Guard0/Model").GetComponent<Animator>();

            PlayerLoop.Seconds(1f);
            var pitches = new List<float>();
            foreach (AudioSource step in steps) pitches.AddRange(ears.starts[step]);
            Assert.Empty(pitches);

            animator.SetBool("Walk", true);
            PlayerLoop.Seconds(3f);
            foreach (AudioSource step in steps) pitches.AddRange(ears.starts[step]);
            Assert.InRange(pitches.Count, 5, 6);
            foreach (float pitch in pitches) Assert.InRange(pitch, 0.9f, 1.1f);
            for (int i = 1; i < ears.order.Count; i++) Assert.NotSame(ears.order[i - 1], ears.order[i]);
        }

        /// A smart source fades on real time, so a paused game (time scale 0) still fades.
        [Fact]
        public void SmartSourceFadesOnRealTime() {
            SceneManager.LoadScene(LevelScene.Name(1));
            PlayerLoop.Seconds(1f);
            AudioSource ambient = Source("Music/Ambient");
            Assert.Equal(0.8f, ambient.volume, 3);

            Time.timeScale = 0f;
            Commands.Find("Music/Ambient").GetComponent<SmartAudioSource>().FadeOut();
            PlayerLoop.Seconds(1f);
            Assert.Equal(0.4f, ambient.volume, 1);
        }

        /// Announcements play one after another: each waits its gap in real time (between the
        /// manager's minimum and maximum delay), and the next gap only starts when the one before has
        /// finished.
        [Fact]
        public void AnnouncementsWaitTheirGapAndForTheOneBeforeToEnd() {
            PlayerLoop.Build(Audio.Announcements);
            AudioSource first = Source("Announcements/Announcement1");
            AudioSource second = Source("Announcements/Announcement2");
            float waited = 0f;
            while (!first.isPlaying && waited < 20f) {
                PlayerLoop.Frame();
                waited += Time.unscaledDeltaTime;
            }
            Assert.InRange(waited, 8f, 15.1f);

            // The next gap is drawn when this one ends: Announcement1 lasts 4 s, then 5 s pass.
            var announcements = Object.FindObjectOfType<AnnouncementsManager>();
            announcements.minDelay = 5f;
            announcements.maxDelay = 5f;
            PlayerLoop.Seconds(8.8f);
            Assert.False(first.isPlaying);
            Assert.False(second.isPlaying);
            PlayerLoop.Seconds(0.3f);
            Assert.True(second.isPlaying);
        }
    }
}
