using System.Collections.Generic;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests {
    /// The guards' jobs (J23 patrol, J24 sight and noise, J25 the laser) in the Host's level scene,
    /// and the rules they rest on: a route walked in order with each waypoint's own wait, and sight
    /// that a wall blocks.
    public class GuardTests : GameTest {
        /// Runs frames until the condition holds, at most that many seconds; whether it held.
        static bool RunUntil(System.Func<bool> condition, float seconds) {
            for (int i = 0; i < seconds * 60f; i++) {
                if (condition()) return true;
                PlayerLoop.Frame();
            }
            return condition();
        }

        static float DistanceXZ(Vector3 a, Vector3 b) {
            a.y = 0f;
            b.y = 0f;
            return Vector3.Distance(a, b);
        }

        #region A stand-in ninja
        /// What a guard's light looks for on the collider that enters it: something detectable with a
        /// point to aim at.
        sealed class Detectable : MonoBehaviour, IDetectable, ITargetable {
            public bool isDetectable = true;
            public bool IsDetectable { get { return isDetectable; } set { isDetectable = value; } }
            public Target GetTarget() { return new Target(transform); }
        }

        /// A bare ninja a light cone can see, for the cone's own rules without a level around it: its
        /// body is a character controller.
        static Detectable Ninja(Vector3 position) {
            GameObject root = new GameObject("TestNinja");
            root.transform.position = position;
            GameObject body = new GameObject("Body");
            body.transform.SetParent(root.transform, false);
            var controller = body.AddComponent<CharacterController>();
            controller.center = new Vector3(0f, 0.8f, 0f);
            controller.radius = 0.3f;
            controller.height = 1.6f;
            return body.AddComponent<Detectable>();
        }
        #endregion

        [Fact]
        public void J23_TheGuardWalksItsWaypointsInOrderAndWaitsAtEachForItsTime() {
            StartLevel(2);

            Assert.Equal(2, Singleton<GuardManager>.Instance.GetEnemyCount());
            Assert.Equal(2, Singleton<GuardManager>.Instance.GetRegisteredEnemyCount());

            PatrolGuard patrol = Commands.Find("Guard0").GetComponent<PatrolGuard>();
            var stops = new List<int>();
            var waits = new List<float>();
            float since = -1f;
            RunUntil(() => {
                if (patrol.isWaiting && since < 0f) {
                    since = Time.time;
                    stops.Add(patrol.currentWaypointId);
                    Assert.InRange(DistanceXZ(patrol.transform.position, Guards.Route0[patrol.currentWaypointId]), 0f, 0.1f);
                }
                else if (!patrol.isWaiting && since >= 0f) {
                    waits.Add(Time.time - since);
                    since = -1f;
                }
                return stops.Count == 4;
            }, 30f);

            Assert.Equal(new[] { 0, 1, 2, 0 }, stops);
            for (int i = 0; i < 3; i++) Assert.InRange(waits[i], Guards.Waits0[i] - 0.05f, Guards.Waits0[i] + 0.05f);
        }

        [Fact]
        public void J24_ANinjaInTheLightIsNoticedAndANoiseIsInvestigated() {
            StartLevel(2);
            GameObject guard = Commands.Find("Guard1");
            var notice = guard.GetComponent<NoticeGuard>();
            var patrol = guard.GetComponent<PatrolGuard>();

            // A ninja out in the open, to the side of the light cone but in the halo, is noticed.
            Singleton<MinionManager>.Instance.MakeAllNinjaIndependent();
            Transform ninja = Commands.Find("Ninja0").transform;
            ninja.position = guard.transform.position + guard.transform.forward * 6f + guard.transform.right * 2.5f;
            Assert.True(RunUntil(() => notice.enabled, 0.2f));
            Assert.Contains(Object.FindObjectsOfType<QuestionMark>(), mark => mark.enabled);

            // Once the ninja is gone, the guard looks where it was, searches and walks its route again.
            ninja.position = new Vector3(-14f, 0f, 20f);
            Assert.True(RunUntil(() => patrol.enabled, 15f));
            Assert.False(notice.enabled);

            // A running step's noise behind the guard lures it there, and it goes back to its route.
            Vector3 noise = guard.transform.position - guard.transform.forward * 3f;
            NoiseMinionEffect ring = Singleton<EffectsPool>.Instance.Claim<NoiseMinionEffect>();
            ring.SetPosition(noise);
            ring.SetSize(5f);
            ring.enabled = true;
            Assert.True(RunUntil(() => notice.enabled, 1f));
            Assert.False(patrol.enabled);
            Assert.True(RunUntil(() => guard.GetComponentInChildren<SearchGuard2>().enabled, 10f));
            Assert.InRange(DistanceXZ(guard.transform.position, noise), 0f, 1.5f);
            Assert.True(RunUntil(() => patrol.enabled, 10f));
            Assert.True(RunUntil(() => patrol.isWaiting, 15f));
            Assert.InRange(DistanceXZ(guard.transform.position, patrol.currentWaypoint.position), 0f, 0.1f);
        }

        [Fact]
        public void J25_AGuardThatSpotsANinjaChargesFiresAndItsLasersCoreKillsIt() {
            StartLevel(2);
            GameObject guard = Commands.Find("Guard1");
            var spot = guard.GetComponent<SpotGuard>();
            var laser = guard.GetComponent<LaserGuard>();

            Transform ninja = Commands.Find("Ninja0").transform;
            ninja.position = guard.transform.position + guard.transform.forward * 3f;
            var death = ninja.GetComponent<DeathMinion>();
            Assert.True(RunUntil(() => spot.enabled, 0.2f));
            Assert.True(RunUntil(() => laser.IsCharging, 3f));
            Assert.True(RunUntil(() => death.enabled, 4f));

            Assert.Equal(1, laser.Count);
            Assert.Equal("Core", death.Murderer.name);
            Assert.True(RunUntil(() => !Singleton<GameplayManager>.Instance.IsPlaying, 1f));
            Assert.True(death.Murderer.GetComponentInParent<LaserCoreGuardEffect>().CanKill);
        }

        /// Guard 1 fires just after guard 0's beam ends, with the laser core guard 0 gave back; guard 0
        /// cooling down and switching off leaves that beam alone.
        [Fact]
        public void J25_AGuardCoolingDownLeavesTheCoreAnotherGuardFires() {
            StartLevel(2);
            var first = Commands.Find("Guard0").GetComponent<LaserGuard>();
            var second = Commands.Find("Guard1").GetComponent<LaserGuard>();
            first.Charge();
            Assert.True(RunUntil(() => first.IsFiring, 3f));
            second.Charge();
            Assert.True(RunUntil(() => second.IsFiring, 3f));
            Assert.True(RunUntil(() => !first.enabled, 2f));
            Assert.True(second.IsFiring);
            Assert.Contains(Object.FindObjectsOfType<LaserCoreGuardEffect>(), core => core.enabled);
        }

        /// A death sends the guards back to their spawnpoints before play goes on, so the respawned
        /// ninjas are not hunted down.
        [Fact]
        public void ARespawnSendsTheGuardsBackToTheirSpawnpoints() {
            StartLevel(2);
            GameObject guard = Commands.Find("Guard1");
            Transform ninja = Commands.Find("Ninja0").transform;
            ninja.position = guard.transform.position + guard.transform.forward * 3f;
            var death = ninja.GetComponent<DeathMinion>();
            Assert.True(RunUntil(() => death.enabled, 6f));
            Assert.True(RunUntil(() => !Singleton<GameplayManager>.Instance.IsPlaying, 1f));
            Assert.True(RunUntil(() => Singleton<GameplayManager>.Instance.IsPlaying, 10f));
            Assert.InRange(DistanceXZ(guard.transform.position, Guards.Route1[0]), 0f, 0.5f);
            Assert.True(guard.GetComponent<PatrolGuard>().enabled);
            Assert.False(RunUntil(() => death.enabled, 5f));
        }

        /// A light cone passes on only a detectable ninja that its start point sees: one behind a
        /// wall, or one that cannot be detected, is not reported.
        [Fact]
        public void ALightConeReportsANinjaOnlyWithAClearLineOfSight() {
            Spotter spotter = null;
            Detectable hidden = null, open = null, ghost = null;
            PlayerLoop.Build(() => {
                GameObject root = Make.Object("Guard");
                spotter = root.AddComponent<Spotter>();
                Transform head = Make.Object("Head", root.transform, new Vector3(0f, 1.9f, 0f)).transform;
                GameObject cone = Make.Object("LightCone", root.transform);
                var box = cone.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.center = new Vector3(0f, 1f, 4f);
                box.size = new Vector3(4f, 2f, 6f);
                var light = cone.AddComponent<VolumetricLightCollider>();
                light.root = root.transform;
                light.raycastStart = head;
                light.blockingMask = 1 << Ninjas.WallLayer;
                light.detectionType = VolumetricLightCollider.DetectionType.Spot;

                GameObject wall = Make.Object("Wall", null, new Vector3(-1.2f, 1f, 3f));
                wall.layer = Ninjas.WallLayer;
                wall.AddComponent<BoxCollider>().size = new Vector3(1.2f, 2f, 0.2f);
            });
            hidden = Ninja(new Vector3(-1.2f, 0f, 20f));
            open = Ninja(new Vector3(1.2f, 0f, 20f));
            ghost = Ninja(new Vector3(1.2f, 0f, 30f));
            ghost.isDetectable = false;
            PlayerLoop.Frame();

            hidden.transform.parent.position = new Vector3(-1.2f, 0f, 5f);
            ghost.transform.parent.position = new Vector3(1.2f, 0f, 3f);
            PlayerLoop.Frames(3);
            Assert.Empty(spotter.targets);

            open.transform.parent.position = new Vector3(1.2f, 0f, 5f);
            PlayerLoop.Frames(3);
            Assert.Equal(new[] { open.transform }, spotter.targets);
        }

        /// The spot side of a guard, keeping what its light reports.
        sealed class Spotter : MonoBehaviour, ISpot, INotice {
            public readonly List<Transform> targets = new List<Transform>();
            public bool Enabled { get; set; }
            public void AddTarget(Transform target) { targets.Add(target); }
            public void ForceAddTarget(Transform target) { targets.Add(target); }
            public bool AddPosition(Transform owner, Vector3 position, bool perfectPlacement, INoiseOwner iNoiseOwner = null, Transform walkPosition = null, bool stopOnCall = true, bool useJuice = false) {
                targets.Add(owner);
                return true;
            }
        }
    }
}
