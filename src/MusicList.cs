/*
 * Holds an array of main music clips; its lifecycle methods are empty.
 */
using UnityEngine;

public class MusicList : MonoBehaviour {
    public AudioClip[] mainMusic;

    void Awake() {
    }

    void OnEnable() {

    }

    void OnDisable() {

    }
}
