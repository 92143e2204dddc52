/*
 * While enabled, recolors the attached Light to the gray average of its color, saving the original
 * on enable and restoring it on disable.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class GrayscaleLight : MonoBehaviour
{
    private Light baseLight;
    private Color baseColor;
    
    private void Awake()
    {
        baseLight = GetComponent<Light>();
    }

    private void OnEnable()
    {
        baseColor = baseLight.color;
        baseLight.color = baseColor.GetGrayscale();
    }

    private void OnDisable()
    {
        if (baseLight != null)
        {
            baseLight.color = baseColor;
        }
    }
}
