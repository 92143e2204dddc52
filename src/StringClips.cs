/*
 * A serializable entry pairing a scene name with its main, ambient and atmosphere clips.
 */
using UnityEngine;
using UnityEngine.Audio;
using System;

[Serializable]
public class StringClips {
    public string sceneName;
    public AudioClip main;
    public AudioClip ambient;
    public AudioClip atmosphere;
}
