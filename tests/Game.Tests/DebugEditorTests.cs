/*
 * Drives the debug tools through scenes run by the Host's player loop. A test starts a level,
 * switches the DebugManager on where a check needs it, sends two-key hotkeys frame by frame, and
 * then reads doors, enemies, minions, language, FPS texts, HUD objects and the captured Log.
 * Hotkeys only work after EnableDebugManager. Each hotkey needs the frames that Hotkey runs, so a
 * check made straight after it sees the finished effect. Other tests load the editor scene, read
 * the RVO simulator's obstacles, or toggle the debug canvases.
 */
using Host;
using Pathfinding.RVO;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests {
    /// The debug hotkeys, logs and FPS counters (J37), the level-editor scene (J38), the navigation
    /// glue (J39) and the shared infrastructure the debug tools rest on (J40), in the Host's scenes.
    public class DebugEditorTests : GameTest {
        /// The developer ticks the DebugManager on in the inspector; the game leaves it off.
        static void EnableDebugManager() {
            // Turns on the component named DebugManager on the object found by that name. Until
            // this runs, every hotkey is ignored, as the first E+0 in the hotkey test shows.
            Commands.Enable(Commands.Find("DebugManager"), "DebugManager");
        }

        /// A hotkey as DebugManager wants it: the first key held down, then the second pressed.
        static void Hotkey(KeyCode hold, KeyCode press) {
            // A frame runs after each key change. The held key is already down in the frame the
            // second key goes down, and the last frame lets the releases be seen, so the next
            // hotkey starts with no keys down.
            Input.PressKey(hold);
            PlayerLoop.Frame();
            Input.PressKey(press);
            PlayerLoop.Frame();
            Input.ReleaseKey(press);
            Input.ReleaseKey(hold);
            PlayerLoop.Frame();
        }

        /// <summary>
        /// Counts every live behaviour that implements IActivatable and reports Enabled, so enemies
        /// switched off by a hotkey drop out of the count.
        /// </summary>
        static int EnabledEnemies() {
            int count = 0;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>()) {
                if (behaviour is IActivatable enemy && enemy.Enabled) count++;
            }
            return count;
        }

        [Fact]
        public void HotkeysOpenDoorsMakeNinjasImmortalSwitchEnemiesAndLogWithTimeAndId() {
            StartLevel(2);
            Assert.True(Singleton<DoorManager>.Instance.AreAllDoorsClosed());
            int enemies = EnabledEnemies();
            // With the DebugManager still off, E+0 must leave the enemy count unchanged.
            Hotkey(KeyCode.E, KeyCode.Alpha0);
            Assert.Equal(enemies, EnabledEnemies());

            EnableDebugManager();

            Hotkey(KeyCode.D, KeyCode.O);
            Assert.False(Singleton<DoorManager>.Instance.AreAllDoorsClosed());
            // The timestamp may be a whole or a decimal number. The tag text must match the logged
            // text letter for letter, or the match fails.
            Assert.Matches(@"\d+(\.\d+)? \[<color=yellow>DEBUG MANGAER</color>\] Open all doors", Log);

            Hotkey(KeyCode.N, KeyCode.I);
            foreach (GameObject ninja in Singleton<MinionManager>.Instance.minionsAll) {
                Assert.True(ninja.GetComponent<DeathMinion>().immortal);
            }

            // Checked here so that the 0 expected after E+0 cannot pass just because the level had
            // no enemies.
            Assert.True(enemies > 0);
            Hotkey(KeyCode.E, KeyCode.Alpha0);
            Assert.Equal(0, EnabledEnemies());
            Hotkey(KeyCode.E, KeyCode.Alpha1);
            Assert.Equal(enemies, EnabledEnemies());

            Hotkey(KeyCode.N, KeyCode.Alpha0);
            Assert.False(Singleton<MinionManager>.Instance.minionsAll[0].activeSelf);
            Hotkey(KeyCode.N, KeyCode.Alpha1);
            Assert.True(Singleton<MinionManager>.Instance.minionsAll[0].activeSelf);

            // The English text of one key is read before L+W, so the change of loaded language
            // shows as a different value for the same key.
            string english = LanguageManager.Instance.GetTextValue("STICKY_DISPATCH_DRAGTORELEASE");
            Hotkey(KeyCode.L, KeyCode.W);
            Assert.NotEqual(english, LanguageManager.Instance.GetTextValue("STICKY_DISPATCH_DRAGTORELEASE"));

            // One simulated second gives 60 frames and 50 fixed steps (Unity's default fixed step
            // of 0.02 s gives 1 / 0.02 = 50), and that is what the two counters display.
            PlayerLoop.Seconds(1f);
            Assert.Equal("60", Commands.Find("CanvasFPS/FPSUpdate").GetComponent<Text>().text);
            Assert.Equal("50", Commands.Find("CanvasFPS/FPSFixedUpdate").GetComponent<Text>().text);

            // The screenshot mode hides the HUD, the logo goes on its own, and C+A brings the HUD back.
            Hotkey(KeyCode.C, KeyCode.S);
            Assert.False(Commands.Find("HUD").activeSelf);
            // S+1 hides only the logo; the HUD stays as C+S left it until C+A.
            Hotkey(KeyCode.S, KeyCode.Alpha1);
            Assert.False(Commands.Find("Screenshot/Logo").activeSelf);
            Hotkey(KeyCode.C, KeyCode.A);
            Assert.True(Commands.Find("HUD").activeSelf);
        }

        /// A stepper's and a lever's debug lines go to the DebugDataManager on them, with the time
        /// and the sender; while it is off they print nothing.
        [Fact]
        public void DoorActivatorsLogToTheirDebugDataManagerOnlyWhileItIsOn() {
            StartLevel(2);
            // Ninja0 is put straight onto the stepper. Five frames give the stepper time to notice
            // it and log the addition under its own tag.
            Commands.Find("Ninja0").transform.position = Doors.StepperPosition;
            PlayerLoop.Frames(5);
            Assert.Matches(@"\d+(\.\d+)? \[Stepper\] Adding Ninja0", Log);

            GameObject lever = Commands.Find("Lever");
            lever.GetComponent<IDoorActivator>().Enabled = true;
            Assert.Matches(@"\d+(\.\d+)? \[Lever\] Switched on", Log);
            // The DebugDataManager is switched off before the lever turns off, so the absence of
            // the line below shows that logging goes through it.
            lever.GetComponent<DebugDataManager>().enabled = false;
            lever.GetComponent<IDoorActivator>().Enabled = false;
            Assert.DoesNotContain("[Lever] Switched off", Log);
        }

        [Fact]
        public void EditorSceneShowsTheHelperObjectsAndPlayHidesThem() {
            StartLevel(1);
            EnableDebugManager();
            // L+P loads the editor scene from inside a running level. The checks below run on that
            // scene's STATIC objects.
            Hotkey(KeyCode.L, KeyCode.P);
            Assert.Equal(EditorScene.Name, SceneManager.GetActiveScene().name);
            Assert.True(uteGLOBAL3dMapEditor.isEditorRunning);
            Assert.True(Commands.Find("STATIC/EditorGrid/GridLine").GetComponent<Renderer>().enabled);
            Assert.True(Commands.Find("STATIC/EditorLabel").activeSelf);
            Transform sign = Commands.Find("STATIC/EditorSign").transform;
            Vector3 toCamera = (Commands.Find("MapEditorCamera").transform.position - sign.position).normalized;
            // A dot product above 0.99 means the sign faces the camera within about 8 degrees,
            // since acos(0.99) is roughly 8.1 degrees.
            Assert.True(Vector3.Dot(sign.forward, toCamera) > 0.99f);

            // Loading level 1 directly is playing it. Two frames let the scene load and its
            // objects hide the editor helpers, which now sit under Level instead of STATIC.
            SceneManager.LoadScene(LevelScene.Name(1));
            PlayerLoop.Frames(2);
            Assert.False(uteGLOBAL3dMapEditor.isEditorRunning);
            Assert.False(Commands.Find("Level/EditorGrid/GridLine").GetComponent<Renderer>().enabled);
            Assert.False(Commands.Find("Level/SpawnMarker").GetComponent<Renderer>().enabled);
            Assert.False(Commands.Find("Level/EditorLabel").activeSelf);
        }

        [Fact]
        public void SimpleRVOObstacleAddsItsSquareToTheSimulator() {
            StartLevel(1);
            Simulator simulator = Object.FindObjectOfType<RVOSimulator>().GetSimulator();
            // Level 1 holds exactly one SimpleRVOObstacle. Its square gives one obstacle with 4
            // vertices, raised 2 units high.
            Assert.Single(simulator.GetObstacles());
            Assert.Equal(4, simulator.GetObstacles()[0].vertices.Length);
            Assert.Equal(2f, simulator.GetObstacles()[0].height);
        }

        [Fact]
        public void DebugOverlayTogglesTheDebugCanvasesFoundThroughTheirSingletons() {
            StartLevel(1);
            EnableDebugManager();
            // The first C+D hides both debug canvases and stops the FPS counter component; the
            // second brings the FPS canvas back.
            Hotkey(KeyCode.C, KeyCode.D);
            Assert.False(Singleton<CanvasFPS>.Instance.GetComponent<Canvas>().enabled);
            Assert.False(Singleton<InGameDebugControl>.Instance.GetComponent<Canvas>().enabled);
            Assert.False(Commands.Find("CanvasFPS/FPSUpdate").GetComponent<FPSUpdateCounter>().enabled);
            Hotkey(KeyCode.C, KeyCode.D);
            Assert.True(Singleton<CanvasFPS>.Instance.GetComponent<Canvas>().enabled);
            // The canvases are reached through Singleton lookups. This message is the one
            // Singleton logs when it finds none, so its absence shows every lookup succeeded.
            Assert.DoesNotContain("is needed in the scene", Log);
        }
    }
}
