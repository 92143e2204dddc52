using UnityEngine;

/// <summary>
/// The far skyline drawn behind a level by its own camera. While one exists the main camera clears
/// only depth, so the skyline shows through; disabling it hides its renderers (for screenshots).
/// </summary>
public class Skyline : Singleton<Skyline> {
	private Renderer[] renderers;

	void Awake() {
		CacheSingleton(this);
		renderers = GetComponentsInChildren<Renderer>();
	}

	void OnEnable() {
		SetRenderersState(true);
	}

	void OnDisable() {
		SetRenderersState(false);
	}

	private void SetRenderersState(bool enabled) {
		for(int i = 0; i < renderers.Length; i++) {
			renderers[i].enabled = enabled;
		}
	}
}
