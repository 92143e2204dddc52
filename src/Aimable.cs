using UnityEngine;

/// <summary>
/// Marks something a shuriken can be aimed at; AimManager chooses among the enabled ones. Position
/// is the point the shuriken flies to, which is this object's own position.
/// </summary>
public class Aimable : MonoBehaviour {
	private Transform tf;

	public Transform Tf {
		get { return tf; }
	}

	public Vector3 Position {
		get { return tf.position; }
	}

	void Awake() {
		tf = transform;
	}
}
