/*
 * Draws a unit wire cube at the object's position while it is selected in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawWireCubeOnSelected : MonoBehaviour {
	void OnDrawGizmosSelected() {
		Gizmos.DrawWireCube(transform.position, Vector3.one);
	}
}
