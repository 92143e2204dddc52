/*
 * Point-in-rectangle test against a RectTransform's world corners, and a check that its x and y
 * scale lie near one value.
 */
using UnityEngine;
using UnityEngine.UI;
public static class RectTransformExtensions {
	public static bool Contains(this RectTransform rectTransform, Vector2 position) {
		Vector3[] worldCorners = new Vector3[4];
		rectTransform.GetWorldCorners(worldCorners);
		// Corner 0 is bottom-left and 2 top-right; lower edges count as inside, upper edges do
		// not.
		float xMin = worldCorners[0].x;
		float xMax = worldCorners[2].x;
		float yMin = worldCorners[0].y;
		float yMax = worldCorners[2].y;
		return (position.x >= xMin && position.x < xMax && position.y >= yMin && position.y < yMax);
	}

	public static bool IsScale(this RectTransform rectTransform, float scale, float range) {
		return Mathm.Approx(rectTransform.localScale.x, scale, range) && Mathm.Approx(rectTransform.localScale.y, scale, range);
	}
}
