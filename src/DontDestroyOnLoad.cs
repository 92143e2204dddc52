/*
 * Keeps the GameObject carrying this component alive when a new scene loads.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

    void Awake() {
        DontDestroyOnLoad(this);
    }
}
