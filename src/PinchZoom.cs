using UnityEngine;

/// <summary>
/// Two fingers pinching zoom the camera as the size buttons do: apart zooms in, together zooms out,
/// within the camera's limits. Scripted camera moves switch it off while they run.
/// </summary>
public class PinchZoom : Singleton<PinchZoom> {
	/// <summary>
	/// Size (orthographic size or field of view) per screen height the fingers move together.
	/// </summary>
	public float zoomSpeed = 10f;

	[SerializeField]
	private bool canPinchZoom = true;

	public bool CanPinchZoom {
		get { return canPinchZoom; }
		set { canPinchZoom = value; }
	}

	void Awake() {
		CacheSingleton(this);
	}

	/// <summary>
	/// Compares the fingers' distance with the one a frame ago (each position less its delta).
	/// </summary>
	void Update() {
		if(!canPinchZoom || Input.touchCount != 2) {
			return;
		}

		Touch touch0 = Input.GetTouch(0);
		Touch touch1 = Input.GetTouch(1);

		float previousDistance = ((touch0.position - touch0.deltaPosition) - (touch1.position - touch1.deltaPosition)).magnitude;
		float distance = (touch0.position - touch1.position).magnitude;
		float increment = (previousDistance - distance) / Screen.height * zoomSpeed;

		if(increment == 0f || !MainCamera.ExistsNoSearch) {
			return;
		}

		if(MainCamera.Instance.Cam.orthographic) {
			MainCamera.Instance.IncrementOrthoSize(increment, true);
		}
		else {
			MainCamera.Instance.IncrementFOV(increment, true);
			GlobalSettings.Instance.Size = MainCamera.Instance.Cam.fieldOfView;
		}
	}
}
