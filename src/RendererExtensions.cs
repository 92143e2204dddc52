/*
 * Renderer helpers: an occlusion test by line casts from bounding-box corners to a camera,
 * null-tolerant enabling, and sprite alpha and mesh colour setters.
 */
using UnityEngine;
public static class RendererExtensions {
	/// <summary>
	/// Scratch vectors overwritten on every call to IsPartlyHiddenToCamera and shared by all
	/// callers.
	/// </summary>
	static Vector3 corner = Vector3.zero;
	static Vector3 center = Vector3.zero;
	static Vector3 extents = Vector3.zero;
	// Check to see if object is hidden in the camera's view,
	// less accurate but faster method
	public static bool IsPartlyHiddenToCamera (this Renderer renderer, Camera camera, LayerMask layerMask) {
		corner = Vector3.zero;
		center = renderer.bounds.center;
		extents = renderer.bounds.extents;
		corner.Set(center.x - extents.x, center.y + extents.y, center.z - extents.z);
		if( Physics.Linecast( corner, camera.transform.position , layerMask ) ){
			return true;
		} else {
			corner.Set(center.x + extents.x, center.y + extents.y, center.z - extents.z);
			if (Physics.Linecast( corner, camera.transform.position, layerMask ) ) {
				return true;
			} else {
				corner.Set(center.x - extents.x, center.y - extents.y, center.z - extents.z);
				if (Physics.Linecast( corner, camera.transform.position, layerMask ) ) {
					return true;
				} else {
					corner.Set(center.x + extents.x, center.y - extents.y, center.z - extents.z);
					if( Physics.Linecast( corner, camera.transform.position , layerMask ) ) {
						return true;
					} else {
						corner.Set(center.x - extents.x, center.y + extents.y, center.z + extents.z);
						if( Physics.Linecast( corner, camera.transform.position , layerMask )) {
							return true;
						} else {
							corner.Set(center.x + extents.x, center.y + extents.y, center.z + extents.z);
							if( Physics.Linecast( corner, camera.transform.position , layerMask )) {
								return true;
							} else {
								corner.Set(center.x - extents.x, center.y - extents.y, center.z + extents.z);
								if( Physics.Linecast( corner, camera.transform.position , layerMask )) {
									return true;
								} else {
									corner.Set(center.x + extents.x, center.y - extents.y, center.z + extents.z);
									if( Physics.Linecast( corner, camera.transform.position , layerMask )) {
										return true;
									} else {
										return false;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	public static void SafeState(this Renderer renderer, bool enabled) {
		if (renderer != null)
			renderer.enabled = enabled;
	}
	public static void SafeEnable(this Renderer renderer) {
		if (renderer != null)
			renderer.enabled = true;
	}
	public static void SafeDisable(this Renderer renderer) {
		if (renderer != null)
			renderer.enabled = false;
	}

	public static void SetAlpha (this SpriteRenderer renderer, float alpha) {
		// Color is a struct, so the edited copy must be assigned back to take effect.
		Color col = renderer.color;
		col.a = alpha;
		renderer.color = col;
	}

	public static void SetColor(this MeshRenderer[] renderers, Color color) {
		if (renderers == null)
			return;
		for (int i = 0; i < renderers.Length; i++) {
			if (renderers[i] == null)
				continue;
			// Reading material gives each renderer its own material instance, so colours are set
			// per renderer; a null array and null entries are skipped.
			renderers[i].material.color = color;
		}
	}
}
