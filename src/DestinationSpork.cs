/*
 * Pooled marker image that callers place, rotate and scale uniformly; its renderer shows only
 * while the component is enabled.
 */
using UnityEngine;

public class DestinationSpork : ObjectPoolItem, IRotatableEffect, ISize {

	Transform tf; //transform to save time

	public Renderer imageRenderer;

	/// <summary>
	/// Get reads only the x scale; set writes the same value to all three axes.
	/// </summary>
	public float Size {
		get {
			return tf.localScale.x;
		}
		set {
			tf.localScale = new Vector3(value, value, value);
		}
	}

	void Awake() {
		tf = transform;
		Singleton<EffectsPool>.Instance.Register<DestinationSpork>(this);
	}

	void OnEnable() {
		imageRenderer.enabled = true;
	}

	void OnDisable() {
		imageRenderer.enabled = false;
	}

	#region IRotatableDisplayEffect
	public void SetPosition(Vector3 position) {
		tf.position = position;
	}

	public void SetRotation(Quaternion rotation) {
		tf.rotation = rotation;
	}

	public void SetDirection(Vector3 forward) {
		tf.rotation = Quaternion.LookRotation(forward);
	}
	#endregion
}
