// The level's camera control, on the main camera the level scene makes (MainCamera and SmoothFollow
// are the core's): MasterCamera with its move modes (MoveToPosition, MoveToNinja, MoveWithDirection)
// and its shake clips, LimitPositionCamera with the level's bounds (the main rotatable bounds over the
// level, the ortho limit points, a partial area by the windmill with its enter and exit triggers),
// PinchZoom. On the ninjas' way: a focus trigger (the scripted moment: the controls freeze, the camera
// shows the windmill, the level turns gray and the snow fades, then the camera comes back and the
// controls thaw; FocusCameraManager knows the focus triggers, whose areas the camera's start keeps to),
// a lookout by the goal that locks only the wheel and the action button, alter-camera
// triggers (closer and back), an attach-camera trigger and a tunnel whose roof opens while someone is
// inside. The HUD's size and angle buttons; the freeze managers over the HUD with the dock; an overlay
// canvas hidden at the start; and the signs that face the camera.
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class CameraRig {
        /// The level's area the camera's view stays in (centre and size on the ground).
        public static readonly Vector3 BoundsCenter = new Vector3(0f, 0f, 2f);
        public static readonly Vector3 BoundsSize = new Vector3(44f, 1f, 40f);

        public static readonly Vector3 FocusTriggerPosition = new Vector3(5f, 0f, 0.5f);
        public static readonly Vector3 FocusPoint = new Vector3(-10f, 0f, 10f);
        public static readonly Vector3 AlterTriggerPosition = new Vector3(-5f, 0f, -6f);
        public static readonly Vector3 AlterBackTriggerPosition = new Vector3(-9f, 0f, -6f);
        public static readonly Vector3 TunnelPosition = new Vector3(6f, 0f, 4f);

        /// The placement an alter-camera trigger switches the follow camera to: closer and higher.
        public const float AlterDistance = 6f;
        public const float AlterHeight = 20f;

        public static void Build(Level level) {
            if (level.hud == null) level.hud = Make.Canvas("HUD");
            Rig(level);
            Bounds(level);
            Focus(level);
            Lookout(level);
            Alter(level);
            Tunnel(level);
            Make.Object("FocusCameraManager", null, Vector3.zero, typeof(FocusCameraManager));
            Buttons(level);
            Freeze(level);
            Overlay();
            Signs(level);
        }

        #region Camera
        /// MasterCamera and its modes on the main camera, all but follow off until asked for; the
        /// shake clips on the camera's Animation; the wind it switches; a fake camera and the skyline.
        static void Rig(Level level) {
            GameObject go = level.camera.gameObject;
            go.AddComponent<LimitPositionCamera>();
            go.AddComponent<PinchZoom>();
            go.AddComponent<BlurControl>().time = 0.5f;
            go.AddComponent<MoveWithDirection>().speed = 10f;
            go.GetComponent<MoveWithDirection>().enabled = false;

            var shakes = go.AddComponent<Animation>();
            shakes.playAutomatically = false;
            AnimationClip basic = Make.AddClip(shakes, "BasicShake", 0.5f, WrapMode.Once);
            AnimationClip idle = Make.AddClip(shakes, "IdleShake", 1f, WrapMode.Loop);
            AnimationClip big = Make.AddClip(shakes, "LoopBigShake", 0.4f, WrapMode.Loop);
            AnimationClip small = Make.AddClip(shakes, "LoopSmallShake", 0.4f, WrapMode.Loop);

            go.AddComponent<MoveToPosition>().enabled = false;
            var toNinja = go.AddComponent<MoveToNinja>();
            toNinja.fadeSettings = new RetractCameraSettings();
            toNinja.enabled = false;
            var master = go.AddComponent<MasterCamera>();
            master.basicShake = basic;
            master.idleShake = idle;
            master.loopBigShake = big;
            master.loopSmallShake = small;
            master.moveToMurderedSettings = new RetractCameraSettings();
            master.moveToStartSettings = new RetractCameraSettings();
            master.moveToStartAfterDeath = new RetractCameraSettings();
            master.automaticClearFlags = true;
            master.wind = Make.Object("Wind", level.root);

            GameObject fake = Make.Object("FakeCamera", go.transform);
            fake.AddComponent<Camera>().enabled = false;
            fake.AddComponent<FakeCamera>();

            GameObject skyline = Make.Object("Skyline", null, new Vector3(0f, 20f, 80f));
            skyline.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("Skyline");
            skyline.AddComponent<Skyline>();
        }
        #endregion

        #region Bounds
        /// The main bounds: a box over the level, whose scale is the area. The ortho limit points at
        /// its corners (used when the level's camera is orthographic). A partial area by the windmill
        /// that the camera may show beyond the main bounds while the leader is in it.
        static void Bounds(Level level) {
            GameObject main = Make.Object("CameraBounds", level.root, BoundsCenter);
            main.transform.localScale = BoundsSize;
            main.AddComponent<MainRotatableBounds>().boundsType = RotatableBounds.BoundsType.Main;

            for (int i = 0; i < 4; i++) {
                float x = (i == 0 || i == 3 ? -0.5f : 0.5f) * BoundsSize.x;
                float z = (i < 2 ? 0.5f : -0.5f) * BoundsSize.z;
                Make.Object("OrthoLimit" + i, main.transform.parent, BoundsCenter + new Vector3(x, 0f, z), typeof(BoundsCamera));
            }

            GameObject partial = Make.Object("WindmillBounds", level.root, new Vector3(-10f, 0f, 16f));
            partial.transform.localScale = new Vector3(48f, 1f, 36f);
            var partialBounds = partial.AddComponent<PartialRotatableBounds>();
            partialBounds.boundsType = RotatableBounds.BoundsType.Partial;
            partialBounds.smoothTime = 0.8f;
            partialBounds.duration = 2f;
            Trigger("WindmillBoundsEnter", level.root, new Vector3(-12f, 0f, 8f), new Vector3(4f, 2f, 1f)).AddComponent<TriggerEnterPerspectivePartialBounds>().partialBounds = partialBounds;
            Trigger("WindmillBoundsExit", level.root, new Vector3(-12f, 0f, 6f), new Vector3(4f, 2f, 1f)).AddComponent<TriggerExitPerspectivePartialBounds>().partialBounds = partialBounds;
        }
        #endregion

        #region Triggers
        /// The scripted moment east of the way to the goal: the leader walking in freezes the controls,
        /// the camera glides to the windmill (closer, lower, turned), the level turns gray and the
        /// snow fades; after a while at the windmill the camera retracts to the leader and follows
        /// again, and the controls thaw. It fires once.
        static void Focus(Level level) {
            GameObject go = Trigger("FocusTrigger", level.root, FocusTriggerPosition, new Vector3(4f, 2f, 1f));
            Transform focusObject = Make.Object("FocusPoint", level.root, FocusPoint).transform;
            var focus = go.AddComponent<FocusCamera>();
            var settings = new MoveCameraSettings();
            Make.SetSerialized(settings, "fieldOfView", 45f);
            Make.SetSerialized(settings, "perspectiveDistance", 10f);
            Make.SetSerialized(settings, "perspectiveHeight", 10f);
            Make.SetSerialized(settings, "perspectiveAngle", 135f);
            Make.SetSerialized(settings, "perspectiveAngleMode", CameraAngleMode.Override);
            Make.SetSerialized(settings, "smoothTime", 1f);
            Make.SetSerialized(settings, "useInterpolation", true);
            Make.SetSerialized(settings, "interpolationType", InterpolationType.EaseInEaseOut);
            focus.focusObject = focusObject;
            focus.focusSettings = settings;
            focus.retractSettings = new RetractCameraSettings();
            focus.initialDelay = 0.2f;
            focus.timeAtTarget = 1.5f;
            focus.interactOnLeaderOnly = true;
            focus.enableRetraction = true;
            focus.enableOnlyOnce = true;
            focus.disableSnow = true;
            focus.proximityCollider = go.GetComponent<Collider>();
            focus.additionalScripts = new MonoBehaviour[] { GameObject.Find("Grayscale").GetComponent<GrayscaleManager>() };
            focus.enabled = false;
        }

        /// A second, lighter moment by the goal: the camera shows the goal tube while the leader may
        /// still walk, but the wheel's heads and the action button are locked (the controls freeze
        /// as FreezeControlsOnEnable says, not all of them); afterwards all thaw. It fires once.
        static void Lookout(Level level) {
            GameObject go = Trigger("LookoutTrigger", level.root, new Vector3(0f, 0f, 7f), new Vector3(6f, 2f, 1f));
            var focus = go.AddComponent<FocusCamera>();
            var partialFreeze = go.AddComponent<FreezeControlsOnEnable>();
            partialFreeze.freezeNinjas = true;
            partialFreeze.freezeJoystick = false;
            partialFreeze.freezeActionButton = true;
            partialFreeze.enabled = false;
            var settings = new MoveCameraSettings();
            Make.SetSerialized(settings, "fieldOfView", 60f);
            Make.SetSerialized(settings, "perspectiveDistance", 16f);
            Make.SetSerialized(settings, "perspectiveHeight", 18f);
            Make.SetSerialized(settings, "perspectiveAngle", 180f);
            Make.SetSerialized(settings, "perspectiveAngleMode", CameraAngleMode.Override);
            Make.SetSerialized(settings, "smoothTime", 0.8f);
            Make.SetSerialized(settings, "useInterpolation", true);
            Make.SetSerialized(settings, "interpolationType", InterpolationType.Sinerp);
            focus.focusObject = Make.Object("LookoutPoint", level.root, LevelCore.GoalPosition).transform;
            focus.focusSettings = settings;
            focus.retractSettings = new RetractCameraSettings();
            focus.timeAtTarget = 1f;
            focus.interactOnLeaderOnly = true;
            focus.enableRetraction = true;
            focus.enableOnlyOnce = true;
            focus.freezeControlsOnEnable = false;
            focus.proximityCollider = go.GetComponent<Collider>();
            focus.additionalScripts = new MonoBehaviour[] { partialFreeze };
            focus.enabled = false;
        }

        /// Two alter-camera triggers west of the spawn, for the leader only (the followers crossing
        /// after it change nothing): the first brings the follow camera closer and higher, the
        /// second puts it back to the level's placement. Behind them an attach-camera
        /// trigger brings a camera that is not following back onto the leader.
        static void Alter(Level level) {
            var alter = Trigger("AlterCamera", level.root, AlterTriggerPosition, new Vector3(1f, 2f, 6f)).AddComponent<AlterCamera>();
            alter.interactOnLeaderOnly = true;
            alter.alterCameraSettings = new AlterCameraProperty { distance = AlterDistance, height = AlterHeight, angle = 180f };
            var back = Trigger("AlterCameraBack", level.root, AlterBackTriggerPosition, new Vector3(1f, 2f, 6f)).AddComponent<AlterCamera>();
            back.interactOnLeaderOnly = true;
            back.alterCameraSettings = new AlterCameraProperty { distance = 12f, height = 14f, angle = 180f };

            var attach = Trigger("AttachCamera", level.root, new Vector3(-12f, 0f, -6f), new Vector3(1f, 2f, 6f)).AddComponent<AttachCameraTrigger>();
            attach.interactOnLeaderOnly = true;
            attach.fadeSettings = new RetractCameraSettings();
        }

        /// A tunnel stretch east of the path: its roof hides while anyone is in its trigger.
        static void Tunnel(Level level) {
            Make.Add<TunnelSystem>("TunnelSystem");
            GameObject go = Make.Object("Tunnel", level.root, TunnelPosition);
            var tunnel = go.AddComponent<global::Tunnel>();
            tunnel.groupID = 1;
            GameObject roof = Make.Object("Roof", go.transform, new Vector3(0f, 3f, 0f));
            roof.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("TunnelRoof");
            tunnel.covers = new[] { roof };
            Trigger("Inside", go.transform, Vector3.zero, new Vector3(3f, 2f, 6f)).AddComponent<TunnelTrigger>();
        }

        static GameObject Trigger(string name, Transform parent, Vector3 position, Vector3 size) {
            GameObject go = Make.Object(name, parent, position);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = size;
            box.isTrigger = true;
            return go;
        }
        #endregion

        #region HUD
        /// Zoom in and out (one step of field of view or orthographic size a press) and turn the
        /// camera left and right (ten degrees a step, repeating while held).
        static void Buttons(Level level) {
            Transform hud = level.hud.transform;
            Make.UI("ZoomIn", hud, new Vector2(880f, 300f), new Vector2(100f, 100f), typeof(Image)).AddComponent<SizeButton>().increment = -1f;
            Make.UI("ZoomOut", hud, new Vector2(880f, 180f), new Vector2(100f, 100f), typeof(Image)).AddComponent<SizeButton>().increment = 1f;
            Make.UI("AngleLeft", hud, new Vector2(760f, 60f), new Vector2(100f, 100f), typeof(Image)).AddComponent<AngleButton>().increment = -10f;
            Make.UI("AngleRight", hud, new Vector2(880f, 60f), new Vector2(100f, 100f), typeof(Image)).AddComponent<AngleButton>().increment = 10f;
        }

        /// FreezeManager over the HUD, reaching the wheel's head areas and containers and its panel,
        /// the dock, and the joysticks and the action button through their managers;
        /// FreezeManagerExtended on a canvas of its own holding the menu button.
        static void Freeze(Level level) {
            Transform hud = level.hud.transform;
            GameObject top = Make.Canvas("TopHUD").gameObject;
            Button menuButton = Make.Button("TopMenuButton", top.transform, new Vector2(-880f, 340f));
            var extended = top.AddComponent<FreezeManagerExtended>();
            extended.menuButton = menuButton;

            var freeze = hud.gameObject.AddComponent<FreezeManager>();
            // The dock of sticky tutorials, which the freeze hides and shows again, and the tutorial
            // manager counting what is docked: made here empty; a level with a sticky tutorial gives
            // the dock its slots.
            if (UnityEngine.Object.FindObjectOfType<DockManager>() == null) {
                Make.UI("Dock", hud, new Vector2(0f, 460f), new Vector2(600f, 100f)).AddComponent<DockManager>().dockStickyTutorial = new DockStickyTutorial[0];
            }
            if (UnityEngine.Object.FindObjectOfType<TutorialManager>() == null) Make.Object("TutorialManager", null, Vector3.zero, typeof(TutorialManager));
            freeze.enableArea0 = HudImage(hud, "Area0");
            freeze.enableArea1 = HudImage(hud, "Area1");
            freeze.enableArea2 = HudImage(hud, "Area2");
            freeze.container0 = HudImage(hud, "Container0");
            freeze.container1 = HudImage(hud, "Container1");
            freeze.menuButton = menuButton;
            freeze.rotaterPanel = RotaterPanel(hud);
            freeze.graphicRaycaster = hud.GetComponent<GraphicRaycaster>();
        }

        /// The HUD's image of that name (the wheel's touch areas and containers), or one made here
        /// if the HUD has none.
        static Image HudImage(Transform hud, string name) {
            foreach (Image image in hud.GetComponentsInChildren<Image>(true)) {
                if (image.name == name) return image;
            }
            return Make.UI(name, hud, Vector2.zero, new Vector2(120f, 120f), typeof(Image)).GetComponent<Image>();
        }

        /// The wheel's panel and its animator: Showing while Enabled, Hiding when frozen (a panel of
        /// its own if the HUD has no wheel).
        static Animator RotaterPanel(Transform hud) {
            Transform wheel = hud.Find("Wheel");
            GameObject go = wheel != null ? wheel.gameObject : Make.UI("Wheel", hud, new Vector2(640f, -280f), new Vector2(240f, 240f));
            var panel = go.AddComponent<Animator>();
            panel.DefineState("Showing", 0.3f);
            panel.DefineState("Hiding", 0.3f);
            panel.DefineTransition(null, "Enabled", true, "Showing");
            panel.DefineTransition(null, "Enabled", false, "Hiding");
            panel.SetBool("Enabled", true);
            return panel;
        }

        /// A canvas over the HUD for scripted moments, hidden when the level starts: its subtitles
        /// panel faded out and a white flash image made transparent.
        static void Overlay() {
            Canvas canvas = Make.Canvas("Overlay");
            canvas.sortingOrder = 4;
            canvas.gameObject.AddComponent<HideCanvasAtStart>();
            GameObject subtitles = Make.UI("Subtitles", canvas.transform, new Vector2(0f, -400f), new Vector2(1200f, 120f), typeof(CanvasGroup));
            subtitles.AddComponent<FadeAlphaCanvasGroup>().fadeTime = 0.3f;
            subtitles.AddComponent<HideCanvasGroupAtStart>();
            Make.Text("Line", subtitles.transform, Vector2.zero);
            Make.UI("Flash", canvas.transform, Vector2.zero, new Vector2(Screen.width, Screen.height), typeof(Image), typeof(HideImageAtAwake));
        }
        #endregion

        #region Signs
        /// A sign over the goal turning to face the camera, one over the spawn turning away from it,
        /// and the floor's corners keeping a marker on the floor under the camera's point.
        static void Signs(Level level) {
            Make.Object("GoalSign", level.root, new Vector3(0f, 4f, 12f)).AddComponent<LookAtMainCamera>().onlyAlignYAxis = true;
            Make.Object("SpawnSign", level.root, new Vector3(0f, 4f, -8f)).AddComponent<InverseLookAtMainCamera>();

            GameObject floor = Make.Object("FloorBounds", level.root);
            var bounds = floor.AddComponent<FloorBounds>();
            bounds.topLeft = Make.Object("TopLeft", floor.transform, new Vector3(-15f, 0f, 22f)).transform;
            bounds.topRight = Make.Object("TopRight", floor.transform, new Vector3(15f, 0f, 22f)).transform;
            bounds.bottomRight = Make.Object("BottomRight", floor.transform, new Vector3(15f, 0f, -18f)).transform;
            bounds.bottomLeft = Make.Object("BottomLeft", floor.transform, new Vector3(-15f, 0f, -18f)).transform;
            bounds.closestPoint = Make.Object("ClosestPoint", floor.transform).transform;
            bounds.corners = new System.Collections.Generic.List<Vector2>();
            bounds.target = level.camera.transform;
        }
        #endregion
    }
}
