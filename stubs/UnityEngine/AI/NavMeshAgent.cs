// Stand-in for Unity's UnityEngine.AI: there is no baked nav mesh, so a NavMeshAgent walks straight
// toward its destination over the floor (its height kept) at its speed, turning to face its way when
// updateRotation; its path has two corners and is complete. NavMesh.SamplePosition returns the point,
// NavMesh.Raycast hits nothing.
using System;

namespace UnityEngine.AI {
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public enum ObstacleAvoidanceType {
        NoObstacleAvoidance = 0, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4
    }

    public struct NavMeshHit {
        public Vector3 position { get; set; }
        public Vector3 normal { get; set; }
        public int mask { get; set; }
        public bool hit { get; set; }
    }

    public struct OffMeshLinkData {
    }

    public sealed class NavMeshPath {
        internal Vector3[] cornerPoints = new Vector3[0];
        internal NavMeshPathStatus pathStatus = NavMeshPathStatus.PathInvalid;

        public Vector3[] corners { get { return (Vector3[])cornerPoints.Clone(); } }
        public void ClearCorners() { cornerPoints = new Vector3[0]; }
    }

    public static class NavMesh {
        public const int AllAreas = -1;

        /// <summary>
        /// Always succeeds and returns the input point, ignoring maxDistance and areaMask; Unity
        /// returns false when no nav mesh lies within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask) {
            hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true, mask = areaMask };
            return true;
        }

        /// <summary>
        /// Always gives a complete two-corner path and true; Unity follows the baked mesh and can
        /// return false or a partial path.
        /// </summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path) {
            path.cornerPoints = new[] { sourcePosition, targetPosition };
            path.pathStatus = NavMeshPathStatus.PathComplete;
            return true;
        }
    }

    public sealed class NavMeshAgent : Behaviour, IEngineUpdate {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public bool autoRepath = true;
        public bool autoTraverseOffMeshLink = true;
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public int avoidancePriority = 50;
        public int areaMask = NavMesh.AllAreas;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public bool updatePosition = true;
        public bool updateRotation = true;
        [NonSerialized] bool pathSet;
        [NonSerialized] bool stopped;
        [NonSerialized] Vector3 target;
        [NonSerialized] Vector3 currentVelocity;
        [NonSerialized] Vector3 simulatedPosition;
        [NonSerialized] bool positionKnown;

        public Vector3 nextPosition {
            get { return positionKnown ? simulatedPosition : transform.position; }
            set { simulatedPosition = value; positionKnown = true; }
        }

        Vector3 Position {
            get { return updatePosition ? transform.position : nextPosition; }
        }

        public Vector3 destination {
            get { return pathSet ? target : Position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target) {
            this.target = new Vector3(target.x, Position.y, target.z);
            pathSet = true;
            return true;
        }

        public bool hasPath { get { return pathSet; } }
        /// <summary>
        /// Always false here; Unity can report true while a path is still being computed after
        /// SetDestination.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool isPathStale { get { return false; } }
        public bool isOnOffMeshLink { get { return false; } }
        public OffMeshLinkData currentOffMeshLinkData { get { return default(OffMeshLinkData); } }
        public OffMeshLinkData nextOffMeshLinkData { get { return default(OffMeshLinkData); } }
        public NavMeshPathStatus pathStatus { get { return pathSet ? NavMeshPathStatus.PathComplete : NavMeshPathStatus.PathInvalid; } }

        public bool isStopped {
            get { return stopped; }
            set { stopped = value; if (value) currentVelocity = Vector3.zero; }
        }

        [Obsolete("Set isStopped to true instead.")]
        public void Stop() { isStopped = true; }

        [Obsolete("Set isStopped to false instead.")]
        public void Resume() { isStopped = false; }

        public float remainingDistance {
            get { return pathSet ? Flat(target - Position).magnitude : 0f; }
        }

        public Vector3 velocity {
            get { return currentVelocity; }
            set { currentVelocity = value; }
        }

        public Vector3 desiredVelocity {
            get { return pathSet && !stopped && remainingDistance > stoppingDistance ? Flat(target - Position).normalized * speed : Vector3.zero; }
        }

        public Vector3 steeringTarget {
            get { return pathSet ? target : Position; }
        }

        public NavMeshPath path {
            get {
                var p = new NavMeshPath();
                if (pathSet) { p.cornerPoints = new[] { Position, target }; p.pathStatus = NavMeshPathStatus.PathComplete; }
                return p;
            }
            set { if (value.cornerPoints.Length > 0) SetDestination(value.cornerPoints[value.cornerPoints.Length - 1]); }
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path) {
            return NavMesh.CalculatePath(Position, targetPosition, areaMask, path);
        }

        public void ResetPath() {
            pathSet = false;
            currentVelocity = Vector3.zero;
        }

        public bool Warp(Vector3 newPosition) {
            transform.position = newPosition;
            nextPosition = newPosition;
            ResetPath();
            return true;
        }

        static Vector3 Flat(Vector3 v) {
            return new Vector3(v.x, 0f, v.z);
        }

        /// <summary>
        /// Moves at full speed from the first frame, so acceleration, radius and avoidance go
        /// unused; Unity's agent accelerates toward speed and steers around other agents.
        /// </summary>
        void IEngineUpdate.EngineUpdate() {
            if (!positionKnown || updatePosition) { simulatedPosition = transform.position; positionKnown = true; }
            if (!pathSet || stopped) { currentVelocity = Vector3.zero; return; }
            Vector3 to = Flat(target - simulatedPosition);
            float remaining = to.magnitude;
            if (remaining <= stoppingDistance || remaining < 1e-4f) {
                currentVelocity = Vector3.zero;
                if (remaining < 1e-4f) pathSet = false;
                return;
            }
            float step = Mathf.Min(speed * Time.deltaTime, remaining - (autoBraking ? stoppingDistance : 0f));
            if (step < 0f) step = 0f;
            Vector3 dir = to / remaining;
            currentVelocity = Time.deltaTime > 0f ? dir * (step / Time.deltaTime) : Vector3.zero;
            simulatedPosition += dir * step;
            if (updatePosition) transform.position = simulatedPosition;
            if (updateRotation) transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), angularSpeed * Time.deltaTime);
        }
    }
}
