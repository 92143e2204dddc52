using UnityEngine;

/// <summary>
/// Draws a green line of the given length along the object's forward axis, visible in the Scene
/// view only.
/// </summary>
public class DrawRayForward : MonoBehaviour {
	Transform tf;

	public float length;
	void Awake() {
		tf = transform;
	}

	void OnEnable() {

	}

	// Update is called once per frame
	void Update() {
		Debug.DrawLine(tf.position, tf.position + tf.forward * length, Color.green);
	}

	void OnDisable() {

	}
}
