/*
 * In the editor, draws a sphere and a one-unit forward line at this point when it is selected, but
 * only if the parent MeshProjector has drawGizmos set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StartPoint : MonoBehaviour {
	private MeshProjector meshProjector;
	public int row;
	public int col;

	private void Awake() {
		if(transform.parent) {
			meshProjector = transform.parent.GetComponent<MeshProjector>();
		}	
	}

	private void OnDrawGizmosSelected() {
		// The lookup is retried here so the gizmo still appears when Awake found no parent or no
		// projector.
		if(meshProjector == null) {
			if(transform.parent) {
				meshProjector = transform.parent.GetComponent<MeshProjector>();
			}	
		}
		if(meshProjector != null && meshProjector.drawGizmos) {
			Gizmos.color = Color.blue;
			Gizmos.DrawSphere(transform.position, 0.05f);
			Gizmos.color = Color.green;
			Gizmos.DrawLine(transform.position, transform.position + transform.forward);
		}
	}
}
