using UnityEngine;

/// <summary>
/// A pooled mark over someone's head (the guard's question mark, the robot's exclamation mark). Its
/// owner claims it once and keeps it, showing and hiding it as often as it needs; while shown it
/// follows the transform it was initialized with. T is the mark's own type, the pool it is kept in.
/// </summary>
public abstract class PooledMark<T> : ObjectPoolItem where T : ObjectPoolItem {
	public Renderer markRenderer;

	private Transform tf;
	private Transform elementPosition;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<T>(this as T);
		tf = transform;
		// Starts hidden; only Show makes it visible.
		markRenderer.enabled = false;
	}

	void OnEnable() {
		markRenderer.enabled = true;
		Follow();
	}

	void LateUpdate() {
		Follow();
	}

	void OnDisable() {
		if (markRenderer != null)
			markRenderer.enabled = false;
	}

	private void Follow() {
		if (elementPosition != null)
			tf.position = elementPosition.position;
	}

	public void Initialize(Transform elementPosition) {
		this.elementPosition = elementPosition;
	}

	public void Show() {
		enabled = true;
	}

	public void Hide() {
		enabled = false;
	}
}
