/*
 * Registers itself as the singleton. While enabled, it replaces the scene's ambient sky color with
 * its gray average and puts back the color saved at enable time when disabled.
 */
using UnityEngine;

public class GrayscaleAmbientLight : Singleton<GrayscaleAmbientLight>
{
    // revert
    private Color sky;
    private Color equator;
    private Color ground;
    private float illuminanceSky;
    private float illuminanceEquator;
    private float illuminanceGround;

    private void Awake()
    {
        CacheSingleton(this);
    }

    private void OnEnable()
    {
        sky = RenderSettings.ambientSkyColor;

        RenderSettings.ambientSkyColor = RenderSettings.ambientSkyColor.GetGrayscale();
    }

    private void OnDisable()
    {
        RenderSettings.ambientSkyColor = sky;
    }
}
