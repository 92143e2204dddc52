using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled spark showing where a guard is heading: the line traces the path and the spark runs along
/// it at speed, floorOffset above the floor, switching itself off at the path's end. The guard that
/// claimed it keeps it and hands it each new path.
/// </summary>
public class SparkEffect : ObjectPoolItem {
	public LineRenderer lineRenderer;
	public float speed = 8f;
	public float floorOffset = 0.1f;

	private Transform tf;
	private List<Vector3> vectorPath = new List<Vector3>();
	private int pathIndex;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<SparkEffect>(this);
		tf = transform;
		lineRenderer.enabled = false;
	}

	void OnEnable() {
		// An empty path has nowhere to run to.
		if (vectorPath.Count == 0) {
			enabled = false;
			return;
		}
		pathIndex = 0;
		tf.position = vectorPath[0] + Vector3.up * floorOffset;
		lineRenderer.enabled = true;
	}

	void Update() {
		Vector3 next = vectorPath[pathIndex] + Vector3.up * floorOffset;
		tf.position = Vector3.MoveTowards(tf.position, next, speed * Time.deltaTime);

		if (tf.position == next) {
			pathIndex++;
			if (pathIndex >= vectorPath.Count)
				enabled = false;
		}
	}

	void OnDisable() {
		if (lineRenderer != null)
			lineRenderer.enabled = false;
	}

	/// <summary>
	/// The points are copied, so the caller may reuse its list; the run starts when the effect is
	/// enabled.
	/// </summary>
	public void SetVectorPath(List<Vector3> vectorPath) {
		this.vectorPath.Clear();
		this.vectorPath.AddRange(vectorPath);

		lineRenderer.positionCount = this.vectorPath.Count;
		for (int i = 0; i < this.vectorPath.Count; i++) {
			lineRenderer.SetPosition(i, this.vectorPath[i] + Vector3.up * floorOffset);
		}
	}
}
