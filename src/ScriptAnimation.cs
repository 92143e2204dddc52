/*
 * Serializable animation description that pairs a curve with a length and a speed.
 */
using UnityEngine;

[System.Serializable]
public struct ScriptAnimation
{
    public AnimationCurve curve;
    public float length;
    public float speed;
}
