using UnityEngine;

public static class CameraExtensions {

	public static bool IsObjectInFrustrum(this Camera camera, Transform transform, float margin = 0f) {
		return camera.IsObjectInFrustrum(transform.position, margin);
	}

	/// <summary>
	/// True when the point lies between the near and far planes and inside the view. The margin is
	/// in viewport units and widens the view on every side, so 0.1 still counts a point a tenth of
	/// the screen past the edge.
	/// </summary>
	public static bool IsObjectInFrustrum(this Camera camera, Vector3 position, float margin = 0f) {
		Vector3 viewportPoint = camera.WorldToViewportPoint(position);
		return viewportPoint.z >= camera.nearClipPlane && viewportPoint.z <= camera.farClipPlane
			&& viewportPoint.x >= -margin && viewportPoint.x <= 1f + margin
			&& viewportPoint.y >= -margin && viewportPoint.y <= 1f + margin;
	}

	/// <summary>
	/// Like RendererExtensions.IsPartlyHiddenToCamera: a line from each of the bounds' eight
	/// corners to the camera; hidden as soon as one is blocked.
	/// </summary>
	public static bool IsObjectPartlyHidden(this Camera camera, Bounds bounds, LayerMask layerMask) {
		Vector3 center = bounds.center;
		Vector3 extents = bounds.extents;
		Vector3 cameraPosition = camera.transform.position;
		Vector3 corner = Vector3.zero;
		for (int x = -1; x <= 1; x += 2) {
			for (int y = -1; y <= 1; y += 2) {
				for (int z = -1; z <= 1; z += 2) {
					corner.Set(center.x + x * extents.x, center.y + y * extents.y, center.z + z * extents.z);
					if (Physics.Linecast(corner, cameraPosition, layerMask))
						return true;
				}
			}
		}
		return false;
	}
}
