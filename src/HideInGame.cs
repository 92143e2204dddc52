/*
 * Outside the map editor, Awake disables this object's Renderer and those of its children.
 */
using UnityEngine;

public class HideInGame: BaseBehaviour
{
    private void Awake()
    {
        if(!uteGLOBAL3dMapEditor.isEditorRunning)
        {
            GetComponent<Renderer>().SafeDisable();
            // GetComponentsInChildren also returns this object's own renderer and skips inactive
            // children, so the root is disabled twice.
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            for(int j = 0; j < renderers.Length; ++j)
                renderers[j].SafeDisable();
        }
    }
}
