using UnityEngine;

/// <summary>
/// The level's main camera and the cameras under it, which draw the same view: their projection,
/// orthographic size and field of view are always set together. Changes asked with limits (the
/// player's size buttons) stay within the limits below; scripted ones (the intro zoom) do not.
/// </summary>
public class MainCamera : Singleton<MainCamera> {
	public MinMax orthographicSizeLimits = new MinMax { min = 5f, max = 30f };
	public MinMax fieldOfViewLimits = new MinMax { min = 5f, max = 60f };
	public MinMax heightLimits = new MinMax { min = 10f, max = 200f };

	/// <summary>
	/// How far ahead of the camera FrontOfCamera lies, inside the view.
	/// </summary>
	public float frontOfCameraDistance = 10f;

	private Camera cam;
	private Camera[] cameras;
	private Transform tf;

	public Camera Cam {
		get { return cam; }
	}

	/// <summary>
	/// A point in sight, where pooled effects are shown once so their first real use does not stall.
	/// </summary>
	public Vector3 FrontOfCamera {
		get { return tf.position + tf.forward * frontOfCameraDistance; }
	}

	/// <summary>
	/// The orthographic size.
	/// </summary>
	public float Size {
		get { return cam.orthographicSize; }
	}

	void Awake() {
		CacheSingleton(this);
		tf = transform;
		cam = GetComponent<Camera>();
		cameras = GetComponentsInChildren<Camera>(true);
	}

	public void SetCameraType(CameraType cameraType) {
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].orthographic = cameraType == CameraType.Orthographic;
		}
	}

	public void SetMasterOrthoSize(float size, bool useLimits) {
		if (useLimits) {
			size = Mathf.Clamp(size, orthographicSizeLimits.min, orthographicSizeLimits.max);
		}
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].orthographicSize = size;
		}
	}

	public void IncrementOrthoSize(float increment, bool useLimits) {
		SetMasterOrthoSize(cam.orthographicSize + increment, useLimits);
	}

	public void IncrementFOV(float increment, bool useLimits) {
		float fieldOfView = cam.fieldOfView + increment;
		if (useLimits) {
			fieldOfView = Mathf.Clamp(fieldOfView, fieldOfViewLimits.min, fieldOfViewLimits.max);
		}
		for (int i = 0; i < cameras.Length; i++) {
			cameras[i].fieldOfView = fieldOfView;
		}
	}

	/// <summary>
	/// Moves the camera away from what it looks at by distance (along its view, flattened) and up by
	/// height; negative values bring it closer and lower. With a target it turns to face it after the
	/// move. Only the limits' height applies, as the distance has no fixed origin here.
	/// </summary>
	public void IncrementDistanceHeight(float distance, float height, bool useLimits, Transform targetToLookAt) {
		Vector3 back = -tf.forward;
		back.y = 0f;
		Vector3 position = tf.position + back.normalized * distance;
		position.y += height;
		if (useLimits) {
			position.y = Mathf.Clamp(position.y, heightLimits.min, heightLimits.max);
		}
		tf.position = position;

		if (targetToLookAt != null) {
			tf.LookAt(targetToLookAt);
		}
	}
}
