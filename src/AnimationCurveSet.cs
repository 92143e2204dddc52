using UnityEngine;

/// <summary>
/// A curve played over time: evaluated from 0 up to length, advancing speed units per second.
/// </summary>
[System.Serializable]
public class AnimationCurveSet {
	public AnimationCurve curve;
	public float length = 1f;
	public float speed = 1f;
}
