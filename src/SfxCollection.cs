using UnityEngine;
using System;

/// <summary>
/// A set of alternative sources for one sound effect, played in order or at random, with optional
/// random pitch.
/// </summary>
[Serializable]
public class SfxCollection {
    public AudioSource[] sounds;
    public RandomizePitch pitch;
    public bool randomizeOrder;
    private int id = -1;
    private int newId = -1;

    public void Play() {
        // Random mode picks a different index from the last one and needs at least two sounds. It
        // prefers a source that is not playing; when every other one plays, any other is taken.
        if (randomizeOrder && sounds.Length > 1) {
            newId = id;
            bool isAnyOtherFree = false;
            for (int i = 0; i < sounds.Length; i++) {
                isAnyOtherFree |= i != id && !sounds[i].isPlaying;
            }
            while (true) {
                newId = UnityEngine.Random.Range(0, sounds.Length);
                if (newId != id && (!isAnyOtherFree || !sounds[newId].isPlaying)) {
                    break;
                }
            }
            id = newId;
        } else {
            // Sequential mode wraps. With 3 sounds the ids go 0, 1, 2, 0 and so on.
            if (id >= sounds.Length - 1) {
                id = -1;
            }
            id++;
            newId = id;
        }
        // If the chosen source is still playing, this call is skipped instead of restarting it.
        if (sounds[id].isPlaying) {
            return;
        }
        if (pitch.randomizePitch) {
            sounds[id].pitch = UnityEngine.Random.Range(pitch.minPitch, pitch.maxPitch);
        }
        sounds[id].Play();
    }

    public void Stop() {
        for (int i = 0; i < sounds.Length; i++) {
            sounds[i].Stop();
        }
    }

    public bool IsPlaying() {
        bool isPlaying = false;
        for (int i = 0; i < sounds.Length; i++) {
            isPlaying |= sounds[i].isPlaying;
        }
        return isPlaying;
    }
}

[Serializable]
public class RandomizePitch {
    public bool randomizePitch;
    public float minPitch;
    public float maxPitch;
}
