using UnityEngine;

public static class UIExtensions {

	/// <summary>
	/// A rotation about Z that turns the right axis along the direction, so a UI element rotated by
	/// it points where the direction points on screen.
	/// </summary>
	public static Quaternion GetZRotation(this Vector2 direction) {
		return Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
	}

	/// <summary>
	/// A pixel delta in units of the rect's size, so a drag across the whole rect gives 1 on that
	/// axis.
	/// </summary>
	public static Vector2 Normalize(this Vector2 pixels, RectTransform rectTransform) {
		Rect rect = rectTransform.rect;
		return new Vector2(pixels.x / rect.width, pixels.y / rect.height);
	}
}
