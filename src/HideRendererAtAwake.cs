/*
 * When the map editor isn't running, Awake turns off this object's Renderer if it has one.
 */
using UnityEngine;

public class HideRendererAtAwake : MonoBehaviour
{
    private void Awake()
    {
        if(!uteGLOBAL3dMapEditor.isEditorRunning)
        {
            Renderer renderer = GetComponent<Renderer>();
            if(renderer)
			    renderer.enabled = false;
        }
    }
}
