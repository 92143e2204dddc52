/*
 * Each frame, turns this object to face the object named "MapEditorCamera", but only while the map
 * editor is running.
 */
using UnityEngine;

public class LookAtCameraInLevelEditor : MonoBehaviour
{
  private Transform tf;
  private Camera camera;

  void Awake() {
    tf = transform;
  }

  void Start() {
    camera = GameObject.Find("MapEditorCamera").GetComponent<Camera>();
  }
	
  void Update() {
    if (camera && this && uteGLOBAL3dMapEditor.isEditorRunning) {
      tf.LookAt(camera.transform.position);
    }
  }
}
