// The three ninjas (0 pink, 1 turquoise, 2 yellow) with the parts a ninja prefab carries, the
// registries that keep them (NinjaCache, and MinionManager that decides who leads and who follows),
// the input managers, and the fixed joystick on the HUD. The ninjas wait hidden by the spawn tube:
// the tube's animation shows them (LevelCore raises its events). The body is a blank mesh under an
// Animator that only stores the parameters the game sets (jump, speed, fly); nothing waits on it.
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace Host {
    public static class Ninjas {
        /// The ninjas' layer (the dash's followers go to their own layer after it), and the walls'
        /// layer, the only one the followers' probes look for.
        public const int PlayerLayer = 8;
        public const int FollowerLayer = 14;
        public const int WallLayer = 9;
        /// The layer of the ninjas' minion colliders, the only one a robot's sight and touch meet.
        public const int MinionLayer = 12;

        static readonly string[] Colours = { "Pink", "Turquoise", "Yellow" };
        /// Where each ninja waits by the spawn tube before it drops in.
        static readonly Vector3[] WaitSpots = { new Vector3(0f, 0f, 1.5f), new Vector3(-1.3f, 0f, 0.5f), new Vector3(1.3f, 0f, 0.5f) };

        public static void Build(Level level) {
            Make.Object("NinjaCache", null, Vector3.zero, typeof(NinjaCache));
            Make.Object("MinionManager", null, Vector3.zero, typeof(MinionManager));
            Make.Object("InputEventManager", null, Vector3.zero, typeof(InputEventManager));
            Make.Object("JoystickManager", null, Vector3.zero, typeof(JoystickManager));

            Vector3 tube = level.spawnTube != null ? level.spawnTube.position : LevelCore.SpawnPosition;
            for (int id = 0; id < 3; id++) level.ninjas[id] = Ninja(level, id, tube + WaitSpots[id]);

            Joystick(level);
        }

        #region Ninja
        static GameObject Ninja(Level level, int id, Vector3 position) {
            GameObject go = Make.Object("Ninja" + id, level.root, position);
            go.layer = PlayerLayer;

            var cc = go.AddComponent<CharacterController>();
            cc.center = new Vector3(0f, 0.8f, 0f);
            cc.radius = 0.3f;
            cc.height = 1.6f;

            // Identity first: every other part looks it up when it wakes.
            go.AddComponent<InfoMinion>().id = id;
            var logic = go.AddComponent<LogicMinion>();
            logic.ID = id;
            logic.moveSpeed = 5f;

            Body(go, id);

            var agent = go.AddComponent<NavGridAgent>();
            agent.maxSpeed = 5f;
            agent.acceleration = 25f;
            agent.stoppingDistance = 0.1f;
            agent.pickNextWaypointDistance = 0.5f;
            agent.repath.updateFrequency = 0.2f;

            var gravity = go.AddComponent<GravityMinion>();
            gravity.gravity = 9.81f;
            gravity.raycastOffsetY = new Vector3(0f, 0.5f, 0f);
            gravity.raycastLength = 1f;
            gravity.raycastMask = 1;
            // The stand-in's CharacterController does not stand on the floor, so the grounded
            // nudge the prefab keeps a real controller pressed down with is zero here.
            gravity.smallGravity = Vector3.zero;
            gravity.frameSkip.updateFrequency = 0.1f;
            Make.Disabled(go.AddComponent<JumpMinion>()).jumpHeight = 1f;
            go.GetComponent<JumpMinion>().jumpSpeed = 3f;

            var rotate = go.AddComponent<Rotate>();
            rotate.rotationProperties = new RotationPropertiesNinja { rotationType = RotationType.Towards, angularSpeed = 720f };
            go.AddComponent<MovementAnalyzer>();

            var follower = go.AddComponent<FollowerMinion2>();
            follower.draggleDistance = 1.5f;
            follower.maxForwardSpeed = 6f;
            follower.enterInlineRadius = 0.2f;
            follower.exitInLineRadius = 0.6f;
            follower.draggleController.Kp = 4f;

            Probes(go);
            go.AddComponent<VisualMinion2>();
            go.AddComponent<DetectionMinion>();
            go.AddComponent<ReferencesNinja>().animator = go.GetComponentInChildren<Animator>();
            go.AddComponent<DebugMinion>();

            Make.Disabled(go.AddComponent<SpawnNinja>());
            var walk = Make.Disabled(go.AddComponent<WalkNinja>());
            walk.moveSpeed = 3f;
            walk.rotationProperties = new RotationPropertiesNinja { rotationType = RotationType.Towards, angularSpeed = 360f };
            Make.Disabled(go.AddComponent<PushNinja>());
            Make.Disabled(go.AddComponent<StickNinja>());
            var fly = Make.Disabled(go.AddComponent<FlyMinion>());
            fly.parSystem = Make.Object("FlyParticles", go.transform).AddComponent<ParticleSystem>();
            fly.endHeight = 4f;
            fly.flyTime = 1.5f;
            fly.deMaterializeAfterSeconds = 1f;
            var end = Make.Disabled(go.AddComponent<EndLevelNinja>());
            end.parSystem = Make.Object("EndLevelParticles", go.transform).AddComponent<ParticleSystem>();
            end.rotationProperties = walk.rotationProperties;

            Markers(go);
            Dialogue(go, id);
            // The other areas' parts of a ninja: its sounds, its wheel and dash parts, its death and
            // the collider things touch it by, its trails and materials.
            Audio.AddNinjaSounds(go, id);
            Wheel.AddNinjaParts(go, id);
            Checkpoints.AddNinjaParts(level, go, id);
            Lighting.AddNinjaVisuals(go, id);
            Skills.AddNinjaSkills(level, go, id);
            return go;
        }

        /// The blank body mesh under the animator; hidden until the spawn tube shows the ninja.
        static void Body(GameObject go, int id) {
            GameObject body = Make.Object("Body", go.transform);
            body.AddComponent<Animator>();
            var renderer = body.AddComponent<MeshRenderer>();
            renderer.material = Make.Material(Colours[id] + "Ninja");
            renderer.enabled = false;
        }

        /// The points around the ninja that a follower's side is probed toward: behind, in front,
        /// and two on each side (back-diagonal and level).
        static void Probes(GameObject go) {
            var analyzer = go.AddComponent<CollisionAnalyzerNinja>();
            Transform probes = Make.Object("Probes", go.transform, new Vector3(0f, 0.5f, 0f)).transform;
            analyzer.backTransform = Make.Object("Back", probes, new Vector3(0f, 0f, -1.5f)).transform;
            analyzer.frontTransform = Make.Object("Front", probes, new Vector3(0f, 0f, 1.5f)).transform;
            analyzer.leftSideTransform = new[] {
                Make.Object("LeftBack", probes, new Vector3(-1.06f, 0f, -1.06f)).transform,
                Make.Object("Left", probes, new Vector3(-1.5f, 0f, 0f)).transform,
            };
            analyzer.rightSideTransform = new[] {
                Make.Object("RightBack", probes, new Vector3(1.06f, 0f, -1.06f)).transform,
                Make.Object("Right", probes, new Vector3(1.5f, 0f, 0f)).transform,
            };
            analyzer.rayCastMask = 1 << WallLayer;
            analyzer.checkCollisions.updateFrequency = 0.1f;
        }

        static void Markers(GameObject go) {
            GameObject marker = Make.Object("Marker", go.transform, new Vector3(0f, 0.02f, 0f));
            var markerNinja = marker.AddComponent<MarkerNinja>();
            markerNinja.firstMarker = Sprite("First", marker.transform, "CurrentNinjaRing");
            markerNinja.secondMarker = Sprite("Second", marker.transform, "SkillRing");
            markerNinja.firstMarker.SetActive(false);
            markerNinja.secondMarker.SetActive(false);
        }

        /// The speech bubble over the head, off until something shows a dialogue or a symbol; its
        /// legacy clips only have lengths.
        static void Dialogue(GameObject go, int id) {
            GameObject bubble = Make.Object("Bubble", go.transform, new Vector3(0f, 2.2f, 0f));
            var clips = bubble.AddComponent<Animation>();
            clips.playAutomatically = false;
            var dialogue = Make.Disabled(go.AddComponent<DialogueNinja>());
            dialogue.legacyAnimation = clips;
            dialogue.showOneDialogue = Make.AddClip(clips, "ShowOneDialogue", 0.4f);
            dialogue.showTwoDialogue = Make.AddClip(clips, "ShowTwoDialogue", 0.5f);
            dialogue.showSymbol = Make.AddClip(clips, "ShowSymbol", 0.4f);
            dialogue.hideDialogue = Make.AddClip(clips, "HideDialogue", 0.3f);
            dialogue.emojiRenderer0 = Sprite("Emoji0", bubble.transform, null).GetComponent<SpriteRenderer>();
            dialogue.emojiRenderer1 = Sprite("Emoji1", bubble.transform, null).GetComponent<SpriteRenderer>();
            dialogue.symbolRenderer = Sprite("Symbol", bubble.transform, null).GetComponent<SpriteRenderer>();
            dialogue.lookAtMainCamera = bubble.AddComponent<LookAtMainCamera>();
        }
        #endregion

        #region HUD
        /// The unit panel in the bottom left corner with the fixed joystick: its knob follows the
        /// finger within 0.8 of half the base's height (120 pixels), and the speed grows linearly
        /// with the knob's distance from the centre.
        static void Joystick(Level level) {
            Transform hud = (level.hud != null ? level.hud : level.hud = Make.Canvas("HUD")).transform;
            GameObject panel = Make.UI("MinionControl", hud, Vector2.zero, new Vector2(Screen.width, Screen.height), typeof(CanvasGroup));
            panel.AddComponent<FadeAlphaCanvasGroup>().fadeTime = 0.3f;
            panel.AddComponent<InGameMinionControl>();

            GameObject knobBase = Make.UI("JoystickBase", panel.transform, new Vector2(-700f, -300f), new Vector2(300f, 300f), typeof(Image));
            GameObject knob = Make.UI("Joystick", knobBase.transform, Vector2.zero, new Vector2(120f, 120f), typeof(Image));
            var joystick = knob.AddComponent<FixedJoystick>();
            joystick.sensitivitySpeed = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            joystick.maxRadius = 0.8f;
            joystick.returnSpeed = 2000f;

            Touch(level, panel.transform);
            Settings(level.hud.transform);
        }

        /// The other two joysticks over the right half of the screen, one of them on as the saved
        /// choice says: the floating one, put where the finger lands (its knob within 0.8 of half
        /// its base's height), and the free-form one, steering by the finger's way from where it
        /// landed (within 0.1 of the screen's height). The aim joystick takes over the floating
        /// one's finger while a skill is aimed by joystick.
        static void Touch(Level level, Transform panel) {
            var area = new Vector2(Screen.width / 2f, Screen.height);
            GameObject floatingArea = Make.UI("FloatingArea", panel, new Vector2(Screen.width / 4f, 0f), area, typeof(Image), typeof(CanvasGroup));
            GameObject floatingBase = Make.UI("FloatingBase", floatingArea.transform, Vector2.zero, new Vector2(300f, 300f), typeof(Image));
            var floating = Make.UI("FloatingKnob", floatingBase.transform, Vector2.zero, new Vector2(120f, 120f), typeof(Image)).AddComponent<FloatingJoystick>();
            floating.sensitivitySpeed = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            floating.maxRadius = 0.8f;
            var position = floatingArea.AddComponent<PositionFloatingJoystick>();
            position.joystickParent = floatingBase.GetComponent<RectTransform>();
            position.offAlpha = 0.3f;
            position.onAlpha = 1f;

            GameObject freeFormArea = Make.UI("FreeFormArea", panel, new Vector2(Screen.width / 4f, 0f), area, typeof(Image));
            var freeForm = freeFormArea.AddComponent<FreeFormJoystick>();
            freeForm.sensitivitySpeed = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            freeForm.maxRadius = 0.1f;

            var manager = Object.FindObjectOfType<JoystickManager>();
            manager.floatingJoystick = floatingArea;
            manager.freeFormJoystick = freeFormArea;

            GameObject aimBase = Make.UI("AimJoystick", panel, Vector2.zero, new Vector2(300f, 300f), typeof(Image));
            var aim = aimBase.AddComponent<AimJoystick>();
            aim.backgroundImage = aimBase.GetComponent<Image>();
            aim.background = aimBase.GetComponent<RectTransform>();
            GameObject handle = Make.UI("Handle", aimBase.transform, Vector2.zero, new Vector2(300f, 60f), typeof(Image));
            aim.handleImage = handle.GetComponent<Image>();
            aim.handle = handle.GetComponent<RectTransform>();
            aim.rotationRadius = new MinMax { min = 0.1f, max = 0.5f };
            aim.joystickSpeed = new MinMax { min = 90f, max = 720f };
            aim.movementSpeed = new MinMax { min = 0f, max = 0.3f };
            aim.enabled = false;
        }

        /// The level's settings panel, the game's MenuCanvas in its in-level form, as the menu's: the
        /// HUD's settings button opens it filled from the save and its Close hides it. It holds the
        /// sfx and music sliders, the power-saving toggle, the floating-joystick toggle (off: the
        /// free-form one) and the aim selector's two choices, aim with the joystick or with the
        /// action button.
        static void Settings(Transform hud) {
            GameObject go = Make.UI("Settings", hud, Vector2.zero, new Vector2(800f, 600f));
            go.transform.localScale = Vector3.zero;
            var group = go.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            group.interactable = false;
            group.blocksRaycasts = false;
            go.AddComponent<ScalePanel>();
            var settings = go.AddComponent<MenuCanvas>();
            settings.sfx = Make.UI("Sfx", go.transform, new Vector2(0f, 220f), new Vector2(400f, 40f), typeof(Slider)).GetComponent<Slider>();
            settings.music = Make.UI("MusicVolume", go.transform, new Vector2(0f, 150f), new Vector2(400f, 40f), typeof(Slider)).GetComponent<Slider>();
            settings.powerSavingMode = Make.UI("PowerSaving", go.transform, new Vector2(-100f, 50f), new Vector2(80f, 80f), typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            settings.powerSavingMode.onValueChanged.AddListener(settings.powerSavingMode.gameObject.AddComponent<TogglePowerSaving>().OnValueChanged);
            settings.visibleJoystick = Make.UI("VisibleJoystick", go.transform, new Vector2(100f, 50f), new Vector2(80f, 80f), typeof(Image), typeof(Toggle)).GetComponent<Toggle>();
            settings.visibleJoystick.onValueChanged.AddListener(settings.visibleJoystick.gameObject.AddComponent<ToggleVisibleJoystick>().OnValueChanged);
            settings.loadMenuButton = Object.FindObjectOfType<LoadMenuOnClick>().GetComponent<Animator>();

            var selector = go.AddComponent<AimSelector>();
            selector.joystickToggle = AimChoice("AimJoystick", go.transform, new Vector2(-100f, -100f), selector.UseJoystick, selector.SetJoystickCheckMarks);
            selector.actionButtonToggle = AimChoice("AimActionButton", go.transform, new Vector2(100f, -100f), selector.UseActionButton, selector.SetActionButtonCheckMarks);

            Make.Button("Close", go.transform, new Vector2(350f, 250f), settings.HideCanvasGroup);
            Button open = Make.Button("SettingsButton", hud, new Vector2(-760f, 460f));
            open.onClick.AddListener(settings.SetInitials);
            open.onClick.AddListener(settings.ShowCanvasGroup);
        }

        /// An aim choice: its toggle shows the check mark, and a press on it picks that aim and sets
        /// the check marks.
        static Toggle AimChoice(string name, Transform parent, Vector2 position, UnityAction pick, UnityAction checkMarks) {
            GameObject go = Make.UI(name, parent, position, new Vector2(80f, 80f), typeof(Image), typeof(Toggle), typeof(Button));
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.interactable = false;
            Button button = go.GetComponent<Button>();
            button.onClick.AddListener(pick);
            button.onClick.AddListener(checkMarks);
            return toggle;
        }
        #endregion

        static GameObject Sprite(string name, Transform parent, string sprite) {
            GameObject go = Make.Object(name, parent);
            go.AddComponent<SpriteRenderer>().sprite = sprite == null ? null : Make.Sprite(sprite);
            return go;
        }
    }
}
