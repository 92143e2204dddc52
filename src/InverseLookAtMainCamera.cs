/*
 * Each frame points this object directly away from the main camera, disabling itself if the map
 * editor is running.
 */
using UnityEngine;

public class InverseLookAtMainCamera : MonoBehaviour 
{
	private Transform tf;

	private void Awake()
	{
		tf = transform;
	}

	private void Update()
	{
		if(uteGLOBAL3dMapEditor.isEditorRunning){enabled=false;return;}

		// Aims at the camera position mirrored through this object.
		if (Singleton<MainCamera>.ExistsNoSearch && Singleton<MainCamera>.Instance.Cam && this)
			tf.LookAt(2f * tf.position - Singleton<MainCamera>.Instance.Cam.transform.position);
	}
}
