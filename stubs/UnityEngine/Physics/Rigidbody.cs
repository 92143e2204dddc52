// Stand-in for Unity's UnityEngine.Rigidbody: a body marker for trigger messages; it holds its values
// and is not simulated.
namespace UnityEngine {
    public class Rigidbody : Component {
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public bool IsSleeping() {
            return velocity.sqrMagnitude < 1e-6f && angularVelocity.sqrMagnitude < 1e-6f;
        }
    }
}
