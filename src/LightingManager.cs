/*
 * Registers itself as the singleton and switches every light in its inspector-assigned list on or
 * off together.
 */
using UnityEngine;

public class LightingManager : Singleton<LightingManager>
{
    public Light[] lights;

    private void Awake()
    {
        CacheSingleton(this);
    }
    
    public void EnableAllLights()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = true;
        }
    }

    public void DisableAllLights()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = false;
        }
    }
}
