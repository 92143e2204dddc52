/*
 * Turns a grayscale look on when this component is enabled and off when it is disabled. Enabling
 * it enables each GrayscaleLight under this object when grayscalePointLights is set, and the
 * GrayscaleAmbientLight singleton when grayscaleAmbientLights is set; disabling it reverses the
 * same steps.
 */
using UnityEngine;

public class GrayscaleManager : Singleton<GrayscaleManager>
{
    public bool grayscalePointLights;
    public bool grayscaleAmbientLights;
    
    private GrayscaleLight[] lights;
    
    private void Awake()
    {
        // The lights are collected once, so inactive children and lights added later are not
        // included.
        lights = GetComponentsInChildren<GrayscaleLight>();
    }

    private void OnEnable()
    {
        if (grayscalePointLights) ToggleGrayscaleLights(true);
        if (grayscaleAmbientLights) Singleton<GrayscaleAmbientLight>.Instance.enabled = true;
    }

    private void OnDisable()
    {
        if (grayscalePointLights) ToggleGrayscaleLights(false);
        if (grayscaleAmbientLights) Singleton<GrayscaleAmbientLight>.Instance.enabled = false;
    }

    private void ToggleGrayscaleLights(bool enabled)
    {
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].enabled = enabled;
        }
    }
}
