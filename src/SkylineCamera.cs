using UnityEngine;

/// <summary>
/// The camera that draws the far skyline behind the level. It looks the way the main camera looks,
/// from the same angle around its own origin, but moves in and out less: the follow camera's
/// height and distance away from the level's base values count only by the parallax factor.
/// </summary>
public class SkylineCamera : Singleton<SkylineCamera> {
	[Range(0, 1)]
	public float parallax = 0.2f;

	private float baseHeight;
	private float baseDistance;
	private Transform tf;

	void Awake() {
		CacheSingleton(this);
		tf = transform;
	}

	void LateUpdate() {
		float height = baseHeight + (SmoothFollow.Instance.Height - baseHeight) * parallax;
		float distance = baseDistance + (SmoothFollow.Instance.Distance - baseDistance) * parallax;
		Vector3 direction = Quaternion.AngleAxis(SmoothFollow.Instance.Angle, Vector3.up) * Vector3.forward;

		tf.position = new Vector3(direction.x * distance, height, direction.z * distance);
		tf.rotation = MainCamera.Instance.Cam.transform.rotation;
	}

	/// <summary>
	/// The level's own camera height and distance, from which the skyline measures its parallax.
	/// </summary>
	public void SetBaseHeightDistance(float height, float distance) {
		baseHeight = height;
		baseDistance = distance;
	}
}
