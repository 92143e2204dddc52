using UnityEngine;

/// <summary>
/// Lets the guard show through walls: while something on hiddenMask stands between it and the main
/// camera, the x-ray thickness of its materials fades in, and it fades out again once the guard is
/// in plain view. Off screen the value is kept.
/// </summary>
public class XRayControl : MonoBehaviour {
	private const string xRayThickness = "_XrayThickness";

	public Renderer[] xRayRenderers;
	public LayerMask hiddenMask;
	public float maxThickness = 1f;
	/// <summary>
	/// Thickness per second, so 2 fades fully in within half a second.
	/// </summary>
	public float fadeSpeed = 2f;

	[ShowOnly] public float thickness;

	private Transform tf;
	private Collider baseCollider;

	void Awake() {
		tf = transform;
		baseCollider = GetComponent<Collider>();
	}

	void Update() {
		Camera cam = Camera.main;
		if (!cam || !cam.IsObjectInFrustrum(tf))
			return;

		float target = cam.IsObjectPartlyHidden(baseCollider.bounds, hiddenMask) ? maxThickness : 0f;
		thickness = Mathf.MoveTowards(thickness, target, fadeSpeed * maxThickness * Time.deltaTime);
		Apply();
	}

	/// <summary>
	/// A disabled guard is drawn without x-ray.
	/// </summary>
	void OnDisable() {
		thickness = 0f;
		Apply();
	}

	private void Apply() {
		for (int i = 0; i < xRayRenderers.Length; i++) {
			xRayRenderers[i].material.SetFloat(xRayThickness, thickness);
		}
	}
}
