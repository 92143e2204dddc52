using UnityEngine;

/// <summary>
/// The camera placement the player keeps from level to level: the first level to start seeds it
/// from its own settings (hasInitialized), the size and angle buttons change it, and a level that
/// uses the global settings takes it over. The first GlobalSettings loaded lives for the whole run
/// (its object carries DontDestroyOnLoad); a copy in a later level gives way to it.
/// </summary>
public class GlobalSettings : Singleton<GlobalSettings>, ICameraFullProperties {
	public bool hasInitialized;
	public bool useGlobalCameraSettings;

	/// <summary>
	/// Heights and distances are made for 16:9; narrower screens need the camera further back to
	/// show the same width.
	/// </summary>
	[Header("Screen correction")]
	public float sixteenTenCorrection = 1.1f;
	public float fourThreeCorrection = 1.33f;
	public float otherCorrection = 1f;

	private float size;
	private float distance;
	private float height;
	private float angle;

	public float Size {
		get { return size; }
		set { size = value; }
	}

	public float Distance {
		get { return distance; }
	}

	public float Height {
		get { return height; }
	}

	public float Angle {
		get { return angle; }
		set { angle = value; }
	}

	void Awake() {
		if (ExistsNoSearch && instance != this) {
			Destroy(gameObject);
			return;
		}

		CacheSingleton(this);
	}

	/// <summary>
	/// A 16:9 value for this screen's shape.
	/// </summary>
	public float GetCorrectedHeightDistance(float value) {
		switch (Mathm.GetAspectRatio()) {
			case AspectRatio.Sixteen_Ten:
				return value * sixteenTenCorrection;
			case AspectRatio.Four_Three:
				return value * fourThreeCorrection;
			case AspectRatio.Other:
				return value * otherCorrection;
			default:
				return value;
		}
	}

	public void CopyPropertiesFrom(StaticCameraSettings cameraSettings) {
		size = cameraSettings.Size;
		distance = cameraSettings.Distance;
		height = cameraSettings.Height;
		angle = cameraSettings.Angle;
	}
}
