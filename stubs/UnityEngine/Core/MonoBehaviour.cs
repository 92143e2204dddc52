// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of the game's scripts, with coroutines.
// Its messages (Awake, Start, Update, ...) are found by reflection and sent by the PlayerLoop.
using System.Collections;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy || isDestroyed) {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine) {
            PlayerLoop.StopCoroutine(this, routine);
        }

        public void StopAllCoroutines() {
            PlayerLoop.StopAllCoroutines(this);
        }
    }
}
