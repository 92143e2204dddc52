/*
 * Keeps an ambient lighting preset on a singleton and copies it to and from the scene's
 * RenderSettings. The Get Lighting Settings menu action captures the current scene values into the
 * fields, and Apply writes the fields back. Nothing here calls Apply on its own.
 */
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// This attribute makes Awake, and so the singleton cache, run in edit mode too.
/// </summary>
[ExecuteInEditMode]
public class LightingSettings : Singleton<LightingSettings>
{
    public AmbientMode ambientMode;
    [Header("Color Settings, note SkyColor is used as Color in Color mode")]
    public Color skyColor;
    public Color equatorColor;
    public Color groundColor;
    [Range(0f, 1f)]
    public float ambientIntensity;

    private void Awake()
    {
        CacheSingleton(this);
    }

    [ContextMenu("Get Lighting Settings")]
    void GetLightingSettingsFromEditor()
    {
        ambientMode = RenderSettings.ambientMode;
        equatorColor = RenderSettings.ambientEquatorColor;
        skyColor = RenderSettings.ambientSkyColor;
        groundColor = RenderSettings.ambientGroundColor;
        ambientIntensity = RenderSettings.ambientIntensity;
    }

    [ContextMenu("Apply Lighting Settings")]
    public void Apply()
    {
        RenderSettings.ambientMode = ambientMode;
        RenderSettings.ambientEquatorColor = equatorColor;
        RenderSettings.ambientSkyColor = skyColor;
        RenderSettings.ambientGroundColor = groundColor;
        RenderSettings.ambientIntensity = ambientIntensity;
    }
}
