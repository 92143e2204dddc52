// The level's doors, where the table says "doors": the DoorManager, the pooled sparks and
// indicators, a stepper (ID 1) by the spawn tube whose spark runs to its door and whose gate opens
// at once, and a lever (ID 2) west of it whose spark runs to its own door; the lever is pulled from
// its zone with the action button and switched by a missile hit on its target; a second lever (ID
// 4, no door of its own) stands north-west of it for the lever tutorial. The number assigners give
// the doors and activators their IDs as the level's would. Each ninja gets the part that knows the
// lever zone it stands in, with a small sensor under it that the zone sees. The stepper's door
// closes the room in the floor's south-east corner (x 10.5 to 15, z -18 to -8) and has a push
// trigger along its south side: a ninja walking into it from the south is pushed back south, the
// door's wall behind the trigger being the side it may not push toward. Where the table says
// "dispatch", the dispatch tutorial's stepper and lever stand at the same spots with one shared ID
// (3), opening one door, as the tutorial asks for both by that ID. Art is absent: the door's
// animator is given its states here in place of the controller (Closed, Opening, Opened, Closing,
// moved by the Open bool), and the open and close clips' events are raised as Opened and Closed are
// entered, the wall and push trigger sunk into the floor or standing again by then, as the clips
// would leave it; the lever's animator has Off and On. Each stepper and lever carries the
// DebugDataManager its debug lines go to, debugging on.
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class Doors {
        /// The levers' zones' layer, and the ninjas' zone sensors', the only one the zones meet.
        public const int ZoneLayer = 15;
        public const int ZoneSensorLayer = 16;

        public const int StepperID = 1;
        public const int LeverID = 2;
        public const int TutorialID = 3;
        public const int SecondLeverID = 4;

        public static readonly Vector3 StepperPosition = new Vector3(4f, 0f, -8f);
        public static readonly Vector3 StepperDoorPosition = new Vector3(12f, 0f, -8f);
        public static readonly Vector3 StepperGatePosition = new Vector3(8f, 0f, -12f);
        public static readonly Vector3 LeverPosition = new Vector3(-4f, 0f, -11f);
        public static readonly Vector3 LeverDoorPosition = new Vector3(-12f, 0f, -12f);
        public static readonly Vector3 SecondLeverPosition = new Vector3(-8f, 0f, -8f);
        public static readonly Vector3 NeonPosition = new Vector3(10f, 0f, -5.5f);

        public static void Build(Level level) {
            if (!level.Holds("doors") && !level.Holds("dispatch")) return;

            Managers();
            Pool(level);
            // The project's collision matrix: a lever's zone meets only the ninjas' zone sensors.
            for (int layer = 0; layer < 32; layer++) Physics.IgnoreLayerCollision(ZoneLayer, layer, layer != ZoneSensorLayer);

            if (level.Holds("doors")) {
                Push(Door(level, "StepperDoor", StepperDoorPosition, StepperID).transform);
                Room(level);
                Gate(level, "StepperGate", StepperGatePosition, StepperID);
                Stepper(level, StepperPosition, StepperID);

                Door(level, "LeverDoor", LeverDoorPosition, LeverID);
                Lever(level, LeverPosition, LeverID);
                Lever(level, SecondLeverPosition, SecondLeverID).name = "SecondLever";
                Neon(level, NeonPosition);
            }
            if (level.Holds("dispatch")) {
                Door(level, "TutorialDoor", StepperDoorPosition, TutorialID);
                Stepper(level, StepperPosition, TutorialID, true);
                Lever(level, LeverPosition, TutorialID);
            }

            ActionButton(level);
            for (int id = 0; id < 3; id++) {
                if (level.ninjas[id] != null) ZoneSensor(level.ninjas[id]);
            }
        }

        /// The IDs' colours are the level's ColorManager's (Lighting makes it). The navigation manager
        /// refreshes the grid where a door opened or closed.
        static void Managers() {
            Make.Object("DoorManager", null, Vector3.zero, typeof(DoorManager));
            if (UnityEngine.Object.FindObjectOfType<NavigationManager>() == null) Make.Object("NavigationManager", null, Vector3.zero, typeof(NavigationManager));
        }

        /// An ID given the way the level does it: a number assigner on the spot, which DoorManager
        /// hands to the nearest door or activator.
        static void Assign(Level level, Vector3 position, int id) {
            Make.Object("NumberAssigner" + id, level.root, position).AddComponent<NumberAssigner>().id = id;
        }

        #region Pooled effects
        /// The spark (its agent draws the line along the path and opens the door at its end, its trail
        /// runs a light along it) and the indicator the tutorials show over an activator, kept off in
        /// the scene as prefabs are.
        static void Pool(Level level) {
            GameObject prefabs = Make.Object("DoorPrefabs");
            prefabs.SetActive(false);

            GameObject spark = Make.Object("DoorSpark", prefabs.transform);
            Make.Object("Line", spark.transform).AddComponent<LineRenderer>().enabled = false;
            var trail = Make.Object("Trail", spark.transform).AddComponent<TrailRenderer>();
            trail.enabled = false;
            GameObject head = Make.Object("Spark", spark.transform);
            var headRenderer = head.AddComponent<MeshRenderer>();
            headRenderer.sharedMaterial = Make.Material("Spark");
            headRenderer.enabled = false;
            var agent = spark.AddComponent<SparkAgent>();
            agent.enableSpeed = 8f;
            agent.disableSpeed = 8f;
            agent.trailLength = 2f;
            agent.floorOffset = 0.05f;
            agent.enabled = false;
            var sparkTrail = spark.AddComponent<SparkTrail>();
            sparkTrail.sparkTransform = head.transform;
            sparkTrail.sparkRenderer = headRenderer;
            sparkTrail.trailRenderer = trail;
            sparkTrail.enabled = false;
            var effect = spark.AddComponent<SparkEffectLEGACY>();
            effect.enabled = false;

            GameObject indicator = Make.Object("Indicator", prefabs.transform);
            var clips = indicator.AddComponent<Animation>();
            clips.playAutomatically = false;
            var indicatorEffect = indicator.AddComponent<Indicator>();
            indicatorEffect.showIndicator = Make.AddClip(clips, "ShowIndicator", 0.3f);
            indicatorEffect.showingIndicator = Make.AddClip(clips, "ShowingIndicator", 1f, WrapMode.Loop);
            indicatorEffect.hideIndicator = Make.AddClip(clips, "HideIndicator", 0.3f);
            indicatorEffect.hidingIndicator = Make.AddClip(clips, "HidingIndicator", 0.1f);
            indicatorEffect.crossfadeTime = 0.2f;
            indicatorEffect.enabled = false;

            Make.AddPrefabs(level.effectsPool, effect, indicatorEffect);
        }
        #endregion

        #region Doors
        /// A door that a spark opens: its wall (the collider whose bounds the nav grid is refreshed
        /// over), the point the spark runs to in front of it, and its sounds.
        static Door2 Door(Level level, string name, Vector3 position, int id) {
            GameObject go = Make.Object(name, level.root, position);
            var animator = go.AddComponent<Animator>();
            animator.DefineState("Closed", 1f, true);
            animator.DefineState("Opening", 1f, false, "Opened");
            animator.DefineState("Opened", 1f, true);
            animator.DefineState("Closing", 1f, false, "Closed");
            animator.DefineTransition("Closed", "Open", true, "Opening");
            animator.DefineTransition("Opening", "Open", false, "Closing");
            animator.DefineTransition("Opened", "Open", false, "Closing");
            animator.DefineTransition("Closing", "Open", true, "Opening");
            animator.Play("Closed");

            GameObject wall = Make.Object("Wall", go.transform, new Vector3(0f, 1f, 0f));
            wall.layer = Ninjas.WallLayer;
            wall.AddComponent<BoxCollider>().size = new Vector3(3f, 2f, 0.4f);

            var door = go.AddComponent<Door2>();
            door.useSpark = true;
            door.target = new Target(Make.Object("SparkTarget", go.transform, new Vector3(0f, 0f, 1f)).transform);
            door.openDoor = Make.Source(Make.Object("OpenDoor", go.transform), Make.Clip("OpenDoor", 1f));
            door.closeDoor = Make.Source(Make.Object("CloseDoor", go.transform), Make.Clip("CloseDoor", 1f));

            // The open clip leaves the wall sunk into the floor, the close clip standing again.
            ClipEvents.On(animator)
                .At("Opened", 0f, () => wall.transform.localPosition = new Vector3(0f, -1f, 0f))
                .At("Opened", 0f, () => Make.Invoke(door, "OnOpenAnimationComplete"))
                .At("Closed", 0f, () => wall.transform.localPosition = new Vector3(0f, 1f, 0f))
                .At("Closed", 0f, () => Make.Invoke(door, "OnCloseAnimationComplete"));
            Assign(level, position, id);
            return door;
        }

        /// The room behind the stepper's door, the floor's south-east corner: a wall from the door's
        /// east end to the floor's edge, and one from its west end south to the floor's edge.
        static void Room(Level level) {
            Wall(level, "RoomWallEast", new Vector3(14.25f, 1f, -8f), new Vector3(1.5f, 2f, 0.4f));
            Wall(level, "RoomWallWest", new Vector3(10.3f, 1f, -13f), new Vector3(0.4f, 2f, 10f));
        }

        static void Wall(Level level, string name, Vector3 position, Vector3 size) {
            GameObject go = Make.Object(name, level.root, position);
            go.layer = Ninjas.WallLayer;
            go.AddComponent<BoxCollider>().size = size;
        }

        static Transform Corner(GameObject stepper, float x, float z) {
            return Make.Object("Corner", stepper.transform, new Vector3(x, 0.05f, z)).transform;
        }

        /// A push trigger along the door's south side, facing the door: its wall is within reach in
        /// front, so that side is the forbidden one.
        static void Push(Transform door) {
            GameObject go = Make.Object("PushTrigger", door, new Vector3(0f, 1f, -1f));
            var box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(3f, 2f, 0.5f);
            box.isTrigger = true;
            var push = go.AddComponent<PushNinjaOnTrigger>();
            push.pushSettings2 = new PushSettings { pushTime = 0.5f, speed = 6f };
            push.raycastMask = 1 << Ninjas.WallLayer;
            // It goes down into the floor with the wall.
            ClipEvents.On(door.GetComponent<Animator>())
                .At("Opened", 0f, () => go.transform.localPosition = new Vector3(0f, -2f, -1f))
                .At("Closed", 0f, () => go.transform.localPosition = new Vector3(0f, 1f, -1f));
        }

        /// The stepper door's neon sign: it lights, with its hum, while the leader stands under it.
        static void Neon(Level level, Vector3 position) {
            GameObject go = Make.Object("NeonSign", level.root, position);
            var box = go.AddComponent<BoxCollider>();
            box.center = new Vector3(0f, 1f, 0f);
            box.size = new Vector3(2f, 2f, 2f);
            box.isTrigger = true;
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            go.AddComponent<AudioSource>().clip = Make.Clip("NeonHum", 2f);
            var neon = Make.Disabled(go.AddComponent<NeonJeremy>());
            neon.animClips = new[] { Make.AddClip(clips, "NeonOff", 0.3f), Make.AddClip(clips, "NeonOn", 0.3f) };
            neon.animFadeLength = 0.2f;
            neon.interactOnLeaderOnly = true;
            neon.disableOnExitTrigger = true;
            neon.playAudio = true;
        }

        /// A gate that opens with its activator at once, without a spark: off (closed) until then, its
        /// legacy clips the closed and the open pose.
        static Jeremy Gate(Level level, string name, Vector3 position, int id) {
            GameObject go = Make.Object(name, level.root, position);
            var clips = go.AddComponent<Animation>();
            clips.playAutomatically = false;
            go.AddComponent<AudioSource>().clip = Make.Clip("Gate", 0.8f);
            var gate = go.AddComponent<Jeremy>();
            gate.animClips = new[] { Make.AddClip(clips, "GateClosed", 0.5f), Make.AddClip(clips, "GateOpen", 0.5f) };
            gate.animFadeLength = 0.2f;
            gate.playAudio = true;
            gate.hideOnDisable = true;
            gate.enabled = false;
            Assign(level, position, id);
            return gate;
        }
        #endregion

        #region Activators
        /// The stepper: a plate whose trigger switches it on while someone stands on it, glowing in
        /// its ID's colour (a lit mesh, or, where lineGlow, a line around its edge, thin until it is
        /// on); its spark starts at its edge.
        static void Stepper(Level level, Vector3 position, int id, bool lineGlow = false) {
            GameObject go = Make.Object("Stepper", level.root, position);
            if (lineGlow) {
                go.AddComponent<LineRenderer>().sharedMaterial = Make.Material("StepperGlow");
                var line = Make.Disabled(go.AddComponent<GlowLineStepper>());
                line.positions = new[] { Corner(go, -0.8f, -0.8f), Corner(go, 0.8f, -0.8f), Corner(go, 0.8f, 0.8f), Corner(go, -0.8f, 0.8f) };
                line.width = new MinMax { min = 0.02f, max = 0.1f };
            }
            else {
                go.AddComponent<MeshRenderer>().sharedMaterial = Make.Material("StepperGlow");
                go.AddComponent<GlowMeshStepper>().disabledIlluminance = 0.3f;
            }
            go.AddComponent<Seeker>();
            go.AddComponent<DebugDataManager>();
            var stepper = go.AddComponent<Stepper>();
            stepper.isDebugable = true;
            stepper.sparkOrigin = Make.Object("SparkOrigin", go.transform, new Vector3(1f, 0f, 0f)).transform;
            stepper.enableSound = Make.Source(Make.Object("EnableSound", go.transform), Make.Clip("StepperOn", 0.3f));
            stepper.disableSound = Make.Source(Make.Object("DisableSound", go.transform), Make.Clip("StepperOff", 0.3f));

            GameObject trigger = Make.Object("Trigger", go.transform, new Vector3(0f, 0.5f, 0f));
            var box = trigger.AddComponent<BoxCollider>();
            box.size = new Vector3(1.6f, 1f, 1.6f);
            box.isTrigger = true;
            trigger.AddComponent<StepperTrigger>();
            Assign(level, position, id);
        }

        /// The lever: its handle's animator (Off, On), the outline lit while a ninja can pull it, the
        /// zone a ninja pulls it from, and the target a missile switches it with.
        static GameObject Lever(Level level, Vector3 position, int id) {
            GameObject go = Make.Object("Lever", level.root, position);
            var animator = go.AddComponent<Animator>();
            animator.DefineState("Off", 1f, true);
            animator.DefineState("On", 1f, true);
            animator.DefineTransition("Off", "Enabled", true, "On");
            animator.DefineTransition("On", "Enabled", false, "Off");
            animator.Play("Off");

            var handle = Make.Object("Handle", go.transform, new Vector3(0f, 0.8f, 0f)).AddComponent<MeshRenderer>();
            handle.sharedMaterial = Make.Material("LeverOutline");
            var outline = go.AddComponent<OutlineLever>();
            outline.leverRenderers = new Renderer[] { handle };
            outline.fadeTime = 0.2f;
            outline.hideOutline = 0f;
            outline.showOutline = 0.1f;

            go.AddComponent<Seeker>();
            go.AddComponent<DebugDataManager>();
            var lever = go.AddComponent<Lever>();
            lever.isDebugable = true;
            lever.sparkOrigin = Make.Object("SparkOrigin", go.transform, new Vector3(-1f, 0f, 0f)).transform;
            lever.enableSound = Make.Source(Make.Object("PullSound", go.transform), Make.Clip("LeverPull", 0.5f));
            lever.disableSound = Make.Source(Make.Object("PushSound", go.transform), Make.Clip("LeverPush", 0.5f));

            GameObject zone = Make.Object("Zone", go.transform, new Vector3(0f, 1f, 0f));
            zone.layer = ZoneLayer;
            var box = zone.AddComponent<BoxCollider>();
            box.size = new Vector3(3f, 2f, 3f);
            box.isTrigger = true;
            zone.AddComponent<ZoneTriggerDoorActivator>().doorActivator = go.transform;

            GameObject target = Make.Object("MissileTarget", go.transform, new Vector3(0f, 1f, 0f));
            target.AddComponent<SphereCollider>().radius = 0.4f;
            var onHit = target.AddComponent<OnMissileHitDoorActivator>();
            onHit.doorActivator = go.transform;
            onHit.actionOnHit = DoorActivatorAction.Toggle;
            target.AddComponent<Aimable>();
            Assign(level, position, id);
            return go;
        }
        #endregion

        #region Action button and zone sensors
        /// The HUD's action button, bottom right, with the lever symbol it shows while a lever is in
        /// reach.
        static void ActionButton(Level level) {
            if (UnityEngine.Object.FindObjectOfType<ActionButtonManager>() != null) return;
            Transform hud = (level.hud != null ? level.hud : level.hud = Make.Canvas("HUD")).transform;
            GameObject button = Make.UI("ActionButton", hud, new Vector2(750f, -330f), new Vector2(220f, 220f), typeof(Image));
            var manager = button.AddComponent<ActionButtonManager>();
            manager.leverSymbol = Make.UI("LeverSymbol", button.transform, Vector2.zero, new Vector2(120f, 120f), typeof(Image));
        }

        /// The ninja's lever-zone part, and the small trigger under the ninja (on a kinematic body of
        /// its own) that the zone's trigger meets: the zone looks for the part on the sensor's parent.
        static void ZoneSensor(GameObject ninja) {
            ninja.AddComponent<ZoneNinja>();
            GameObject sensor = Make.Object("ZoneSensor", ninja.transform, new Vector3(0f, 0.5f, 0f));
            sensor.layer = ZoneSensorLayer;
            var sphere = sensor.AddComponent<SphereCollider>();
            sphere.radius = 0.3f;
            sphere.isTrigger = true;
            sensor.AddComponent<Rigidbody>().isKinematic = true;
        }
        #endregion
    }
}
