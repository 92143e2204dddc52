// Stand-in for Unity's UnityEngine.Physics: raycasts and linecasts against the collider shapes with
// layer masks and trigger rules, and the trigger messages of each fixed step.
using System.Collections.Generic;

namespace UnityEngine {
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct RaycastHit {
        readonly Collider hitCollider;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance) {
            hitCollider = collider;
            this.point = point;
            this.normal = normal;
            this.distance = distance;
        }

        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get { return hitCollider; } }
        /// <summary>
        /// Unity returns the transform of the hit collider's attached Rigidbody when there is one
        /// and the collider's own transform otherwise, but this stub always returns the collider's
        /// transform.
        /// </summary>
        public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
    }

    public static class Physics {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public static bool queriesHitTriggers = true;

        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        /// The project's layer collision matrix: pairs of layers whose colliders never meet.
        static readonly bool[,] ignoredLayers = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        internal static bool IgnoresLayers(int layer1, int layer2) {
            return ignoredLayers[layer1, layer2];
        }

        internal static List<Collider> LiveColliders() {
            var list = new List<Collider>();
            foreach (Object o in PlayerLoop.FindActive(typeof(Collider))) {
                var c = (Collider)o;
                if (c.IsLive) list.Add(c);
            }
            return list;
        }

        static bool Accepts(Collider c, int layerMask, QueryTriggerInteraction q) {
            if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
            if (c.isTrigger) return q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
            return true;
        }

        #region Raycasts
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
            var hits = new List<RaycastHit>();
            foreach (Collider c in LiveColliders()) {
                if (!Accepts(c, layerMask, queryTriggerInteraction)) continue;
                if (c.Raycast(ray, out RaycastHit hit, maxDistance)) hits.Add(hit);
            }
            // This stub sorts the hits nearest first, while Unity gives RaycastAll results in no
            // set order. Code that picks the first element only gets the closest hit here.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) {
            return RaycastAll(ray, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask, queryTriggerInteraction);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            return Raycast(ray, out hitInfo, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Raycast(Ray ray, float maxDistance, int layerMask) {
            return Raycast(ray, out RaycastHit hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
            return Raycast(new Ray(origin, direction), out RaycastHit hit, maxDistance, layerMask, queryTriggerInteraction);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) {
            return Raycast(new Ray(origin, direction), maxDistance, layerMask);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask, QueryTriggerInteraction queryTriggerInteraction) {
            Vector3 d = end - start;
            return Raycast(new Ray(start, d), out hitInfo, d.magnitude, layerMask, queryTriggerInteraction);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) {
            return Linecast(start, end, out hitInfo, layerMask, QueryTriggerInteraction.UseGlobal);
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) {
            return Linecast(start, end, out RaycastHit hit, layerMask);
        }
        #endregion

        #region Triggers
        static bool IsBody(Collider c) {
            return c is CharacterController || c.attachedRigidbody != null;
        }

        /// One fixed step: pairs where one side is a trigger and one side moves (a Rigidbody or a
        /// CharacterController) get OnTriggerEnter, then Stay while they overlap, then Exit.
        internal static void Step() {
            List<Collider> live = LiveColliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++) {
                for (int j = i + 1; j < live.Count; j++) {
                    Collider a = live[i], b = live[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!IsBody(a) && !IsBody(b)) continue;
                    if (ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
                    if (a.transform.root == b.transform.root && a.attachedRigidbody == b.attachedRigidbody && a.attachedRigidbody != null) continue;
                    if (a.Overlaps(b)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            foreach (var pair in now) {
                bool stay = contacts.Contains(pair);
                SendPair(pair.Item1, pair.Item2, stay ? "Stay" : "Enter");
            }
            foreach (var pair in contacts) {
                if (!now.Contains(pair) && pair.Item1.IsLive && pair.Item2.IsLive) SendPair(pair.Item1, pair.Item2, "Exit");
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void SendPair(Collider a, Collider b, string phase) {
            SendTrigger(a, b, phase);
            SendTrigger(b, a, phase);
        }

        static void SendTrigger(Collider self, Collider other, string phase) {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (GameObject go in targets) {
                foreach (Component c in go.components.ToArray()) {
                    if (!(c is MonoBehaviour) || c.isDestroyed || !c.awakeCalled || !go.activeInHierarchy) continue;
                    PlayerLoop.Messages m = PlayerLoop.MessagesOf(c.GetType());
                    var method = phase == "Enter" ? m.OnTriggerEnter : phase == "Stay" ? m.OnTriggerStay : m.OnTriggerExit;
                    PlayerLoop.Send(c, method, other);
                }
            }
        }

        internal static void ResetContacts() {
            contacts.Clear();
        }
        #endregion
    }
}
