/*
 * Serializable set of three floats, min, clamp and max, for threshold settings.
 */
using UnityEngine;

[System.Serializable]
public struct Threshold
{
    public float min;
    public float clamp;
    public float max;
}
