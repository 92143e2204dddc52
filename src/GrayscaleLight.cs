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
        // Color is captured on every enable, so changes made while disabled become the restore
        // value.
        baseColor = baseLight.color;
        Color grayscale = baseColor.GetGrayscale();
        baseLight.color = grayscale;
    }

    private void OnDisable()
    {
        // The Light may already be destroyed during teardown.
        if (baseLight != null)
        {
            baseLight.color = baseColor;
        }
    }
}
