/*
 * Deactivates its GameObject at Start unless uteGLOBAL3dMapEditor.isEditorRunning is true.
 */
using UnityEngine;

public class HideObjectAtStart : MonoBehaviour 
{
	void Start () 
	{
		if (!uteGLOBAL3dMapEditor.isEditorRunning)
		{
			gameObject.SetActive(false);
		}
	}
}
