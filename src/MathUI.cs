using UnityEngine;

/// <summary>
/// Screen input math shared by the joysticks and the swipe.
/// </summary>
public static class MathUI {

	/// <summary>
	/// Pixels in units of the screen height, so the same swipe gives the same value at any
	/// resolution.
	/// </summary>
	public static Vector2 NormalizePixelsToHeight(Vector2 pixels) {
		return pixels / Screen.height;
	}

	/// <summary>
	/// Maps a screen direction onto the ground as the main camera sees it: screen up becomes the
	/// camera's forward without its pitch, screen x becomes world x and screen y world z. With
	/// normalize false the length of the input is kept.
	/// </summary>
	public static Vector3 GetWalkDirectionFromJoystick(Vector2 direction, bool normalize) {
		Vector3 cameraEuler = Quaternion.LookRotation(Camera.main.transform.forward).eulerAngles;
		cameraEuler.x = 0;

		Vector3 joystickDirection = Vector3.zero;
		joystickDirection.x = direction.x;
		joystickDirection.z = direction.y;

		if (normalize)
			joystickDirection = joystickDirection.normalized;

		return Quaternion.Euler(cameraEuler) * joystickDirection;
	}
}
