/*
 * A singleton that only registers itself in Awake and has no other behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class AudioManager : Singleton<AudioManager> {

    private void Awake() {
        CacheSingleton(this);

    }

}
