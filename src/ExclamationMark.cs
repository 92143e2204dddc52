using UnityEngine;

/// <summary>
/// Pooled question mark over a robot that spotted a target. Its owner claims it once and keeps it,
/// showing and hiding it as often as it needs; while shown it follows the transform it was
/// initialized with.
/// </summary>
public class ExclamationMark : ObjectPoolItem {
	public Renderer markRenderer;

	private Transform tf;
	private Transform elementPosition;

	void Awake() {
		Singleton<EffectsPool>.Instance.Register<ExclamationMark>(this);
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
