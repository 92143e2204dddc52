// The ninja wheel on the level's HUD (bottom right): DragManager with the three heads (ids 0 pink,
// 1 turquoise, 2 yellow) on their spots, a touch area over each spot, the coloured backgrounds and
// their draw order, and the two containers left of the wheel where the heads of ninjas left behind
// wait (a tap on one swaps its group with the wheel's). The action button is above it, and the dash
// trail's prefab goes to the effects pool. On screen: the wheel's centre at (1560, 260), its spots
// around it at (1560, 330), (1495, 220) and (1625, 220); container 0 at (1340, 320), container 1 at
// (1340, 190); the action button at (1780, 520).
// AddNinjaParts gives a ninja what the wheel and the dash need of it, for the ninja builder to call.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
    public static class Wheel {
        static readonly Vector2 WheelCentre = new Vector2(1560f, 260f);
        static readonly Vector2[] Spots = { new Vector2(0f, 70f), new Vector2(-65f, -40f), new Vector2(65f, -40f) };
        static readonly Vector2[] Slots = { new Vector2(-28f, 0f), new Vector2(28f, 0f), new Vector2(0f, 30f) };
        static readonly Color[] Colours = { new Color(1f, 0.4f, 0.7f), new Color(0.2f, 0.9f, 0.8f), new Color(1f, 0.9f, 0.2f) };

        public static void Build(Level level) {
            Transform hud = level.hud.transform;
            GameObject wheel = Make.UI("Wheel", hud, ScreenToHud(WheelCentre), new Vector2(240f, 240f));

            for (int id = 0; id < 3; id++) {
                Make.UI("Area" + id, wheel.transform, Spots[id], new Vector2(110f, 110f), typeof(Image)).AddComponent<DragHeadEnableAreaUI>().areaPosition = id;
            }

            // Backgrounds and heads share a parent of their own, whose children the order manager sorts.
            GameObject graphics = Make.UI("Graphics", wheel.transform, Vector2.zero, new Vector2(240f, 240f));
            var backgrounds = new GameObject[3];
            for (int id = 0; id < 3; id++) {
                backgrounds[id] = Make.UI("Background" + id, graphics.transform, Vector2.zero, new Vector2(240f, 240f), typeof(Image));
                backgrounds[id].GetComponent<Image>().color = Colours[id];
                backgrounds[id].SetActive(false);
            }
            var heads = new List<GameObject>();
            for (int id = 0; id < 3; id++) heads.Add(Head(graphics.transform, id));

            var order = wheel.AddComponent<WheelGraphicsOrderManager>();
            order.backgroundOrder = WheelBackgroundOrder.UnderAll;
            order.heads = heads.ConvertAll(h => (RectTransform)h.transform).ToArray();
            order.backgrounds = System.Array.ConvertAll(backgrounds, b => (RectTransform)b.transform);
            wheel.AddComponent<BackgroundManager>().backgrounds = backgrounds;

            Containers(wheel.transform);

            var drag = wheel.AddComponent<DragManager>();
            drag.allHeads = heads;
            drag.doubleClickTime = 0.3f;
            drag.disableActionButtonTime = 0.2f;
            drag.useBackgrounds = true;

            GameObject action = Make.UI("ActionButton", hud, ScreenToHud(new Vector2(1780f, 520f)), new Vector2(160f, 160f), typeof(Image));
            action.AddComponent<ActionButtonManager>().leverSymbol = Make.UI("LeverSymbol", action.transform, Vector2.zero, new Vector2(100f, 100f), typeof(Image));

            // The dash counts its frames at the target frame rate, which the saved power-saving
            // choice sets when the scene starts, as the menu's toggle does.
            Make.Object("PowerSaving", hud).AddComponent<TogglePowerSaving>();

            TrailPrefab(level);
        }

        static Vector2 ScreenToHud(Vector2 screen) {
            return screen - new Vector2(Screen.width / 2f, Screen.height / 2f);
        }

        /// A head starts hidden, as in the prefab; DragManager shows it when its ninja registers.
        static GameObject Head(Transform parent, int id) {
            GameObject head = Make.UI("Head" + id, parent, Spots[id], new Vector2(100f, 100f), typeof(Image));
            head.GetComponent<Image>().enabled = false;
            GameObject halo = Make.UI("Halo", head.transform, Vector2.zero, new Vector2(130f, 130f), typeof(Image));
            halo.GetComponent<Image>().enabled = false;
            var haloUI = halo.AddComponent<HaloUI>();
            haloUI.image = halo.GetComponent<Image>();
            var logic = head.AddComponent<LogicHeadUI2>();
            logic.id = id;
            logic.position = id;
            logic.haloUI = haloUI;
            return head;
        }

        /// Each container is a button: a tap calls DragManager.UseContainer with its number, as the
        /// scene's OnClick entry does.
        static void Containers(Transform wheel) {
            GameObject containers = Make.UI("Containers", wheel, Vector2.zero, new Vector2(240f, 240f));
            var manager = containers.AddComponent<ContainerManager>();
            manager.container0 = Container(containers.transform, 0, new Vector2(1340f, 320f) - WheelCentre, out manager.slots0);
            manager.container1 = Container(containers.transform, 1, new Vector2(1340f, 190f) - WheelCentre, out manager.slots1);
        }

        static Button Container(Transform parent, int number, Vector2 position, out RectTransform[] slots) {
            Button button = Make.Button("Container" + number, parent, position, () => Singleton<DragManager>.Instance.UseContainer(number));
            ((RectTransform)button.transform).sizeDelta = new Vector2(140f, 110f);
            slots = new RectTransform[Slots.Length];
            for (int i = 0; i < Slots.Length; i++) {
                slots[i] = (RectTransform)Make.UI("Slot" + i, button.transform, Slots[i], new Vector2(60f, 60f)).transform;
            }
            return button;
        }

        /// The dash's trail, kept off as prefabs are: a sprite sheet of six frames that plays once
        /// (0.3 s) and returns the trail to the pool.
        static void TrailPrefab(Level level) {
            GameObject prefabs = Make.Object("DashPrefabs");
            prefabs.SetActive(false);
            GameObject trail = Make.Object("TrailDash", prefabs.transform);
            GameObject sheet = Make.Object("Sheet", trail.transform);
            sheet.AddComponent<SpriteRenderer>().enabled = false;
            var animation = sheet.AddComponent<SpriteSheetAnimation>();
            animation.frames = new Sprite[6];
            for (int i = 0; i < animation.frames.Length; i++) animation.frames[i] = Make.Sprite("TrailDash" + i);
            animation.framesPerSecond = 20f;
            animation.enabled = false;
            var item = trail.AddComponent<TrailDash>();
            item.enabled = false;
            Make.AddPrefabs(level.effectsPool, item);
        }

        #region Ninja parts
        /// What a ninja needs for the wheel and the dash, for the ninja builder to call with the
        /// ninja and its id: the part that picks up a ninja left behind when the current one walks
        /// into it, the layer change of a dash, the follower's dash, and on the pink ninja (0) the
        /// dash itself with its target marker, charge particles and the trail's place.
        public static void AddNinjaParts(GameObject ninja, int id) {
            ninja.AddComponent<PickupMinion>();
            var layers = ninja.AddComponent<GroupLayerNinja>();
            layers.playerLayer = Ninjas.PlayerLayer;
            layers.followerLayer = Ninjas.FollowerLayer;
            var follower = ninja.AddComponent<DashFollowerMinion>();
            follower.speed = 15f;
            follower.draggleDistance = 1f;
            follower.enabled = false;
            if (id == 0) Dash(ninja);
        }

        /// Charging slows time to 0.3 over 0.2 real seconds while the reach grows from 2 to 6 in
        /// 0.5 s and then swings; the dash covers the reach in 0.2 s and the skill cools down for
        /// 0.5 s. It stops short of walls.
        static void Dash(GameObject ninja) {
            GameObject targeting = Make.Object("DashTargeting", ninja.transform);
            var marker = Make.Object("Target", targeting.transform);
            var gradient = Make.Object("Gradient", targeting.transform);
            var target = targeting.AddComponent<DashTargetingNinja>();
            target.targetRenderer = marker.AddComponent<MeshRenderer>();
            target.gradientRenderer = gradient.AddComponent<MeshRenderer>();
            target.targetRenderer.enabled = false;
            target.gradientRenderer.enabled = false;
            target.targetTransform = marker.transform;
            target.gradientTransform = gradient.transform;
            target.revolverHandle = Make.Object("Revolvers", targeting.transform);
            target.revolverHandle.SetActive(false);
            target.enabled = false;

            var dash = ninja.AddComponent<DashMinion>();
            dash.effectPosition = Make.Object("DashEffect", ninja.transform, new Vector3(0f, 0.5f, 0f)).transform;
            dash.timeScale = 0.3f;
            dash.fadeTime = 0.2f;
            dash.chargeInterpolationType = InterpolationType.Linear;
            dash.chargeTime = 0.5f;
            dash.pingPongDelay = 0.2f;
            dash.pingPongSpeed = 1f;
            dash.pingPongInterpolationType = InterpolationType.Linear;
            dash.overrideRotationProperties = new RotationPropertiesNinja { rotationType = RotationType.Towards, angularSpeed = 180f };
            dash.coolDownTime = 0.5f;
            dash.travelDistance = new MinMax { min = 2f, max = 6f };
            dash.maxDuration = 0.2f;
            dash.dashMask = 1 << Ninjas.WallLayer;
            dash.raycastGroundOffset = 0.5f;
            dash.followerSpeedResetTime = 0.3f;
            dash.normalizedSpeedLimit = 0.3f;
            dash.chargeParticleSystem = Make.Object("ChargeParticles", ninja.transform).AddComponent<ParticleSystem>();
            dash.enabled = false;
        }
        #endregion
    }
}
