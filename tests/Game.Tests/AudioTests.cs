using System.Collections.Generic;
using Host;
using UnityEngine;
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

        /// Listens to sources: each time one starts, the pitch it starts at.
        sealed class Ears : MonoBehaviour {
            public readonly Dictionary<AudioSource, List<float>> starts = new Dictionary<AudioSource, List<float>>();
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
                    if (source.isPlaying && source.time < lastTime[source]) starts[source].Add(source.pitch);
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

        /// A smart source fades on real time, so a paused game (time scale 0) still fades; fading out
        /// reaches silence at fadeOutSpeed per second and then stops the source, and fading in climbs
        /// back to the volume the inspector gave, not to full.
        [Fact]
        public void SmartSourceFadesOnRealTimeAndStopsWhenSilent() {
            SceneManager.LoadScene(LevelScene.Name(1));
            PlayerLoop.Seconds(1f);
            AudioSource ambient = Source("Music/Ambient");
            Assert.Equal(0.8f, ambient.volume, 3);

            Time.timeScale = 0f;
            Commands.Find("Music/Ambient").GetComponent<SmartAudioSource>().FadeOut();
            PlayerLoop.Seconds(1f);
            Assert.Equal(0.4f, ambient.volume, 1);
            Assert.True(ambient.isPlaying);
            PlayerLoop.Seconds(1.1f);
            Assert.Equal(0f, ambient.volume);
            Assert.False(ambient.isPlaying);

            Commands.Find("Music/Ambient").GetComponent<SmartAudioSource>().FadeIn();
            PlayerLoop.Seconds(2f);
            Assert.True(ambient.isPlaying);
            Assert.Equal(0.8f, ambient.volume, 3);
        }

        /// Announcements play one after another: each waits its gap in real time (between the
        /// manager's minimum and maximum delay), and the next gap only starts when the one before has
        /// finished.
        [Fact]
        public void AnnouncementsWaitTheirGapAndForTheOneBeforeToEnd() {
            SceneManager.LoadScene(LevelScene.Name(1));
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
