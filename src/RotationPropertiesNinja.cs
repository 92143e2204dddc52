/*
 * Holds the serialized settings for one rotation mode, with the interpolation factor optionally
 * scaled by frame time.
 */
using UnityEngine;

[System.Serializable]
public struct RotationPropertiesNinja{

	public RotationType rotationType;

	[Range (0, 1)]
	[Tooltip ("Only used with LERP or SLERP")]
	public float interpolationFactor;

	[Range (0, 1000)]
	[Tooltip ("Only used with TOWARDS")]
	public float angularSpeed;

	public bool disregardDeltaTime;

	public float InterpolationFactorWithDeltaTime{ get {
			if (!disregardDeltaTime) {
				// Multiplying by 60 × deltaTime keeps the factor as tuned at 60 fps: 0.1 at 30 fps
				// (deltaTime about 0.033) becomes about 0.2.
				return interpolationFactor * 60 * Time.deltaTime;
			} else {
				return interpolationFactor;
			}
		} }

	public override string ToString (){
		return string.Format ("Type = {0}\ninterpolationFactor = {1}\nangularSpeed = {2}", rotationType, interpolationFactor, angularSpeed);
	}
}
