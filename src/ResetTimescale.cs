using UnityEngine;

public class ResetTimescale : MonoBehaviour {

    // Use this for initialization
    void Awake () {
	}

    void Start() {
        // Restores normal speed when the scene starts, undoing leftover slow motion.
        Time.timeScale = 1.0f;
    }

    void OnEnable() {
    }
	
	// Update is called once per frame
	void Update () {
	}

    void OnDisable() {
    }
}
