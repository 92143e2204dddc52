// Stand-in for Unity's UnityEngine.Rigidbody: a body marker for trigger messages; it holds its values
// and is not simulated.
namespace UnityEngine {
    public class Rigidbody : Component {
        public bool isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public bool IsSleeping() {
            return velocity.sqrMagnitude < 1e-6f && angularVelocity.sqrMagnitude < 1e-6f;
        }
    }
}
