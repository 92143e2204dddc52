using UnityEngine;

/// <summary>
/// Proportional controller: the output is Kp times the error between setpoint and feedback,
/// clamped to the saturation limits.
/// </summary>
[System.Serializable]
public class Controller {
	public float Kp;

	private float max;
	private float min;

	/// <summary>
	/// The upper limit comes first; FollowerMinion passes its forward speed and its negated
	/// backward speed.
	/// </summary>
	public void SetSaturation(float max, float min) {
		this.max = max;
		this.min = min;
	}

	/// <summary>
	/// deltaTime is taken for the controller's signature; a proportional term does not depend on
	/// it.
	/// </summary>
	public float Update(float deltaTime, float feedback, float setpoint) {
		float error = setpoint - feedback;
		return Mathf.Clamp(Kp * error, min, max);
	}
}
