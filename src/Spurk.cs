using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled line drawing a guard's path from its corners, floorOffset above the floor. The guard that
/// claimed it keeps it, hands it the corners and asks it to redraw them; the line shows while the
/// effect is enabled.
/// </summary>
public class Spurk : ObjectPoolItem {
	public LineRenderer lineRenderer;
	public float floorOffset = 0.1f;

	private List<Vector3> vectorPath;

	/// <summary>
	/// The list is kept, not copied, so UpdateLines draws whatever it holds at that time.
	/// </summary>
	public List<Vector3> VectorPath {
		set { vectorPath = value; }
	}

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<Spurk>(this);
		lineRenderer.enabled = false;
	}

	void OnEnable() {
		lineRenderer.enabled = true;
	}

	void OnDisable() {
		if (lineRenderer != null)
			lineRenderer.enabled = false;
	}

	public void UpdateLines() {
		lineRenderer.positionCount = vectorPath.Count;
		for (int i = 0; i < vectorPath.Count; i++) {
			lineRenderer.SetPosition(i, vectorPath[i] + Vector3.up * floorOffset);
		}
	}
}
