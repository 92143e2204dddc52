/*
 * Serializable target, fade-in and fade-out times, each limited to the range 0 to 1 in the
 * Inspector.
 */
using System;
using UnityEngine;

[System.Serializable]
public struct TimeProperties
{
    [Range(0, 1)]
    public float targetTime;

    [Range(0, 1)]
    public float fadeInTime;

    [Range(0, 1)]
    public float fadeOutTime;
}
