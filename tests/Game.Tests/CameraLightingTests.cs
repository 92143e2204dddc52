using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// Camera control (J31), frozen controls in scripted moments (J34), lighting and visual effects
    /// (J35) and the animation helpers (J36), as the Host's level scene holds them.
    public class CameraLightingTests : GameTest {
        /// The follow camera's view at rest (12 back, 14 up, field of view 60, 16:9) is 37.85 wide
        /// and 28.04 deep on the ground, so over the level's 44 by 40 bounds centred at z 2 the
        /// looked-at point may go 3.07 either way in x and from -3.98 to 7.98 in z.
        const float LimitX = 3.074f;
        const float LimitNorth = 7.979f;

        static void LoadLevel() {
            SceneManager.LoadScene(LevelScene.Name(1));
            PlayerLoop.Frames(2);
        }

        static void Click(string path) {
            Commands.Click(Commands.Find(path));
        }

        #region J31 camera
        /// The size buttons step the field of view by one a press within its limits, and the angle
        /// buttons turn the follow camera (a tap steps once, on the press); GlobalSettings keeps both
        /// for the next levels.
        [Fact]
        public void J31_SizeAndAngleButtonsChangeTheCameraAndTheGlobalSettings() {
            LoadLevel();
            Camera cam = Camera.main;
            Assert.Equal(60f, cam.fieldOfView);

            Click("ZoomIn");
            Click("ZoomIn");
            Assert.Equal(58f, cam.fieldOfView);
            Assert.Equal(58f, Singleton<GlobalSettings>.Instance.Size);

            Click("ZoomOut");
            Assert.Equal(59f, cam.fieldOfView);
            Assert.Equal(59f, Singleton<GlobalSettings>.Instance.Size);

            Click("AngleRight");
            Assert.Equal(190f, Singleton<SmoothFollow>.Instance.Angle);
            Assert.Equal(190f, Singleton<GlobalSettings>.Instance.Angle);
            Assert.Equal(190f, Singleton<LevelSettings>.Instance.playerSettings.Angle);
        }

        /// Two fingers moving apart zoom in by the change of their distance (a screen height for
        /// zoomSpeed), and the size is kept in GlobalSettings; while a scripted moment forbids it,
        /// a pinch changes nothing.
        [Fact]
        public void PinchZoomsOnlyWhileAllowed() {
            LoadLevel();
            Touch[] apart = {
                new Touch { fingerId = 0, position = new Vector2(846f, 540f), deltaPosition = new Vector2(-54f, 0f), phase = TouchPhase.Moved },
                new Touch { fingerId = 1, position = new Vector2(1074f, 540f), deltaPosition = new Vector2(54f, 0f), phase = TouchPhase.Moved },
            };

            Input.SetTouches(apart);
            PlayerLoop.Frame();
            Assert.Equal(59f, Camera.main.fieldOfView, 3);
            Assert.Equal(59f, Singleton<GlobalSettings>.Instance.Size, 3);

            Singleton<PinchZoom>.Instance.CanPinchZoom = false;
            PlayerLoop.Frame();
            Assert.Equal(59f, Camera.main.fieldOfView, 3);
            Input.SetTouches(new Touch[0]);
        }

        /// Following the leader east past the level's bounds, the camera stops where its view
        /// reaches the bounds' edge, and comes back with the leader.
        [Fact]
        public void J31_TheFollowCameraStaysInsideTheLevelsBounds() {
            LoadLevel();
            PlayerLoop.Seconds(6f);
            GameObject joystick = Commands.Find("Joystick");
            Transform leader = Commands.Find("Ninja0").transform;
            Transform cam = Camera.main.transform;

            Commands.Drag(joystick, new Vector2(360f, 240f), 2f);
            PlayerLoop.Seconds(1f);
            Assert.True(leader.position.x > LimitX + 3f);
            Assert.Equal(LimitX, cam.position.x, 2);

            Commands.Drag(joystick, new Vector2(160f, 240f), 2f);
            PlayerLoop.Seconds(1f);
            Assert.Equal(Mathf.Max(leader.position.x, -LimitX), cam.position.x, 1);
        }

        /// The leader crossing the first alter-camera trigger brings the follow camera closer and
        /// higher; crossing the second puts it back to the level's placement.
        [Fact]
        public void AlterCameraTriggersChangeTheFollowPlacementAndBack() {
            LoadLevel();
            PlayerLoop.Seconds(6f);
            GameObject joystick = Commands.Find("Joystick");
            Transform cam = Camera.main.transform;

            Commands.Drag(joystick, new Vector2(160f, 240f), 1f);
            PlayerLoop.Seconds(3f);
            Assert.Equal(CameraRig.AlterHeight, cam.position.y, 0);

            Commands.Drag(joystick, new Vector2(160f, 240f), 1f);
            PlayerLoop.Seconds(3f);
            Assert.Equal(14f, cam.position.y, 0);
        }

        /// A camera move with interpolation takes exactly its smooth time in real seconds, so it
        /// arrives while the game's time is stopped; it stays its owner's until another asks.
        [Fact]
        public void CameraMoveTakesItsSmoothTimeInRealTimeAndBelongsToItsOwner() {
            LoadLevel();
            PlayerLoop.Seconds(6f);
            var settings = new RetractCameraSettings();
            settings.CopyPropertiesFrom((ICameraFullProperties)Singleton<LevelSettings>.Instance.playerSettings);
            Transform owner = Commands.Find("FocusPoint").transform;
            Time.timeScale = 0f;

            Singleton<MasterCamera>.Instance.MoveToPosition(new Vector3(5f, 0f, 5f), settings, owner);
            PlayerLoop.Seconds(1.2f);
            Assert.False(Singleton<MasterCamera>.Instance.IsCameraAtPosition);
            PlayerLoop.Seconds(0.15f);
            Assert.True(Singleton<MasterCamera>.Instance.IsCameraAtPosition);
            AssertNear(new Vector3(5f, 14f, -7f), Camera.main.transform.position);
            Assert.True(Singleton<MasterCamera>.Instance.AmICurrentlyMoving(owner));

            Singleton<MasterCamera>.Instance.MoveToPosition(Vector3.zero, settings, Camera.main.transform);
            Assert.False(Singleton<MasterCamera>.Instance.AmICurrentlyMoving(owner));
            Time.timeScale = 1f;
        }

        /// A jump to a point inside a partial area uses that area's limits, one outside goes back to
        /// the main bounds; an axis-aligned override clamps the point itself until normal bounds.
        [Fact]
        public void PartialAndOverrideBoundsTakeOverAndGiveBack() {
            StartLevel(1);
            LimitPositionCamera limit = Singleton<LimitPositionCamera>.Instance;
            var partial = Commands.Find("WindmillBounds").GetComponent<PartialRotatableBounds>();
            var far = new Vector3(-30f, 0f, 30f);

            limit.AnalyzeAndSetForPartialBounds(new Vector3(-10f, 0f, 20f));
            Assert.True(limit.IsUsingOverrideBounds(partial));
            AssertNear(new Vector3(-15.074f, 0f, 19.979f), limit.GetLimitedDestination(far));

            limit.AnalyzeAndSetForPartialBounds(new Vector3(10f, 0f, -10f));
            Assert.False(limit.IsUsingOverrideBounds(partial));
            AssertNear(new Vector3(-LimitX, 0f, LimitNorth), limit.GetLimitedDestination(far));

            limit.OverrideBounds(new Bounds(new Vector3(0f, 0f, 0f), new Vector3(4f, 2f, 4f)));
            Assert.Equal(new Vector3(-2f, 0f, 2f), limit.GetLimitedDestination(far));
            limit.UseNormalBounds();
            AssertNear(new Vector3(-LimitX, 0f, LimitNorth), limit.GetLimitedDestination(far));
        }

        /// The spawn sign turns its back on the camera; with the camera held off the floor's long
        /// west side near its north-west corner, the floor marker lies on that side, level with it.
        [Fact]
        public void SpawnSignFacesAwayAndTheFloorMarkerKeepsToTheNearestSide() {
            LoadLevel();
            PlayerLoop.Seconds(6f);
            Transform sign = Commands.Find("SpawnSign").transform;
            AssertNear((sign.position - Camera.main.transform.position).normalized, sign.forward);

            Singleton<MasterCamera>.Instance.DisableAllMovement();
            Camera.main.transform.position = new Vector3(-20f, 14f, 20f);
            PlayerLoop.Frame();
            AssertNear(new Vector3(-15f, 0f, 20f), Commands.Find("FloorBounds/ClosestPoint").transform.position);
        }

        /// A tunnel group opens while something is reported inside and closes when it leaves;
        /// another group's reports leave it alone, and a repeated report changes nothing.
        [Fact]
        public void TunnelGroupOpensWhileInsideAndClosesWhenLeft() {
            LoadLevel();
            TunnelSystem system = Singleton<TunnelSystem>.Instance;
            GameObject roof = Commands.Find("Tunnel/Roof");

            system.InsideTunnel(2);
            Assert.True(roof.activeSelf);
            system.InsideTunnel(1);
            system.InsideTunnel(1);
            Assert.False(roof.activeSelf);

            system.ExitedTunnel(2);
            Assert.False(roof.activeSelf);
            system.ExitedTunnel(1);
            Assert.True(roof.activeSelf);
        }
        #endregion

        #region J34 scripted moment
        /// Walking the leader into the focus trigger is a scripted moment: the controls freeze (the
        /// wheel's touch areas stop taking touches and its panel hides, a joystick drag moves no
        /// one), the camera glides to the windmill and the level turns gray; then the camera comes
        /// back to follow the leader at the level's field of view and the controls work again.
        [Fact]
        public void J34_ControlsFrozenDuringTheFocusIgnoreADragAndWorkAfter() {
            LoadLevel();
            PlayerLoop.Seconds(6f);
            GameObject joystick = Commands.Find("Joystick");
            Transform leader = Commands.Find("Ninja0").transform;
            Transform cam = Camera.main.transform;
            var area = Commands.Find("Wheel/Area0").GetComponent<UnityEngine.UI.Image>();

            // North-east from the spawn into the trigger.
            Commands.Drag(joystick, new Vector2(330f, 340f), 1.8f);
            PlayerLoop.Frames(40);
            Assert.False(area.raycastTarget);
            // The finger held on after the trigger, but the frozen joystick stopped the leader there.
            Assert.InRange(leader.position.z, 0f, 1.5f);
            Vector3 frozenAt = leader.position;
            Commands.Drag(joystick, new Vector2(260f, 340f), 0.5f);
            Commands.Drag(Commands.Find("Wheel/Area1"), new Vector2(1250f, 650f));
            Assert.Equal(frozenAt, leader.position);
            Assert.True(Singleton<DragManager>.Instance.AreAllNinjasInGroup);

            PlayerLoop.Seconds(1.2f);
            AssertNear(new Vector3(-2.93f, 10f, 2.93f), cam.position);
            Assert.Equal(45f, Camera.main.fieldOfView, 1);
            float gray = (0.55f + 0.42f + 0.3f) / 3f;
            Assert.Equal(new Color(gray, gray, gray, 1f), RenderSettings.ambientSkyColor);

            PlayerLoop.Seconds(4f);
            Assert.True(area.raycastTarget);
            Assert.Equal(60f, Camera.main.fieldOfView, 1);
            // Back on the leader, the view kept inside the level's bounds.
            AssertNear(Singleton<LimitPositionCamera>.Instance.GetLimitedDestination(leader.position) + new Vector3(0f, 14f, -12f), cam.position);
            Commands.Drag(joystick, new Vector2(260f, 340f), 0.5f);
            Assert.True(leader.position.z > frozenAt.z + 1f);
        }

        /// A focus trigger that stays on its point and waits there first waits in real seconds, so
        /// with the game's time stopped it still ends, and the controls thaw.
        [Fact]
        public void J34_AFocusThatStaysWaitsInRealTimeWhileTimeIsStopped() {
            LoadLevel();
            PlayerLoop.Seconds(6f);
            var focus = Commands.Find("FocusTrigger").GetComponent<FocusCamera>();
            focus.enableRetraction = false;
            focus.stayForever = true;
            focus.waitEvenThoughStayForever = true;
            Time.timeScale = 0f;

            focus.enabled = true;
            PlayerLoop.Seconds(4f);
            Time.timeScale = 1f;
            Assert.False(focus.enabled);
            Assert.True(Commands.Find("Wheel/Area0").GetComponent<UnityEngine.UI.Image>().raycastTarget);
        }
        #endregion

        #region J35 lighting
        /// Each ninja shown wears its own living material, and the current ninja looks selected:
        /// its tint fades to its material's own (white), the others' to the deselected grey, until
        /// another ninja leads.
        [Fact]
        public void J35_ShownNinjasWearTheirMaterialAndTheCurrentOneLooksSelected() {
            StartLevel(1);
            PlayerLoop.Seconds(0.5f);
            Material pink = Commands.Find("Ninja0/Body/Skin").GetComponent<Renderer>().material;
            Material turquoise = Commands.Find("Ninja1/Body/Skin").GetComponent<Renderer>().material;
            Assert.Equal("BasePink", pink.name);
            Assert.Equal(1f, pink.GetColor("_Color").r, 3);
            Assert.Equal(0.6f, turquoise.GetColor("_Color").r, 3);

            Commands.Drag(Commands.Find("Area0"), new Vector2(1250f, 650f), 0f);
            PlayerLoop.Seconds(0.5f);
            Assert.Equal(1f, turquoise.GetColor("_Color").r, 3);
            Assert.Equal(0.6f, pink.GetColor("_Color").r, 3);
        }

        /// The level opens with its lighting preset in the render settings; the grayscale look (what
        /// the focus trigger turns on) grays the sky ambient and the lamps by their channels' mean,
        /// and turning it off gives the colours back.
        [Fact]
        public void J35_LightingPresetAndGrayscaleChangeTheAmbientColour() {
            LoadLevel();
            Assert.Equal(Lighting.SkyColor, RenderSettings.ambientSkyColor);
            Assert.Equal(Lighting.EquatorColor, RenderSettings.ambientEquatorColor);
            var lamp = Commands.Find("Lamp0").GetComponent<Light>();
            Color lampColor = lamp.color;

            Commands.Find("Grayscale").GetComponent<GrayscaleManager>().enabled = true;
            float sky = (0.55f + 0.42f + 0.3f) / 3f;
            Assert.Equal(new Color(sky, sky, sky, 1f), RenderSettings.ambientSkyColor);
            float lampGray = (1f + 0.6f + 0.2f) / 3f;
            Assert.Equal(new Color(lampGray, lampGray, lampGray, 1f), lamp.color);

            Commands.Find("Grayscale").GetComponent<GrayscaleManager>().enabled = false;
            Assert.Equal(Lighting.SkyColor, RenderSettings.ambientSkyColor);
            Assert.Equal(lampColor, lamp.color);
        }

        /// The projector's rays all land on the ground, and the light's mesh has a vertex for each,
        /// just above it (pulled back along its slanted ray by the 0.05 normal offset).
        [Fact]
        public void ProjectedLightLiesOnTheGround() {
            LoadLevel();
            var projector = Commands.Find("Projector").GetComponent<MeshProjector>();
            Assert.All(projector.isVisible, Assert.True);

            Vector3[] vertices = Commands.Find("MeshLight(Clone)").GetComponent<MeshFilter>().mesh.vertices;
            Assert.Equal(9, vertices.Length);
            Assert.All(vertices, v => Assert.InRange(v.y, 0.04f, 0.0501f));
        }
        #endregion

        #region J36 animation
        /// AnimatorManager's "Disable World Animators" stops every animator under STATIC and DYNAMIC
        /// where it is; "Enable World Animators" turns them on again, and, as a re-enabled animator
        /// does, each starts over from its entry state.
        [Fact]
        public void J36_PausingTheWorldStopsTheAnimatorsUnderStaticAndDynamic() {
            LoadLevel();
            PlayerLoop.Seconds(1f);
            var windmill = Commands.Find("STATIC/Windmill").GetComponent<Animator>();
            var flag = Commands.Find("DYNAMIC/Flag").GetComponent<Animator>();
            Assert.True(flag.enabled);
            Assert.True(windmill.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.25f);

            Commands.Menu(Commands.Find("AnimatorManager"), "AnimatorManager", "Disable World Animators");
            PlayerLoop.Seconds(1f);
            Assert.False(windmill.enabled);
            Assert.False(flag.enabled);

            Commands.Menu(Commands.Find("AnimatorManager"), "AnimatorManager", "Enable World Animators");
            PlayerLoop.Seconds(1f);
            Assert.True(windmill.enabled);
            Assert.True(flag.enabled);
            Assert.True(windmill.GetCurrentAnimatorStateInfo(0).IsName("Spin"));
            Assert.InRange(windmill.GetCurrentAnimatorStateInfo(0).normalizedTime, 0.25f, 0.26f);
        }
        #endregion

        static void AssertNear(Vector3 expected, Vector3 actual) {
            Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + " but was " + actual);
        }
    }
}
