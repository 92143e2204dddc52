/*
 * Sets the CanvasScaler's reference height from the physical screen height whenever this component
 * is enabled, including in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasScaler))]
public class AdvancedCanvasScaler : MonoBehaviour {

    public CanvasScaler canvasScaler;

    public MinMax screenHeightRange;
    public MinMax referenceHeightRange;


    void Awake() {
    }

    void OnEnable() {
        Vector2 referenceResolution = canvasScaler.referenceResolution;

        float screenHeight = Mathm.GetPhysicalScreenHeight();
        if (screenHeight < 0)
            return;

        // InverseLerp clamps to 0..1, so with a screen range of 4..8 a height of 6 gives 0.5 and
        // picks the midpoint reference height.
        float factor = Mathf.InverseLerp(screenHeightRange.min, screenHeightRange.max, screenHeight);
        referenceResolution.y = Mathf.Lerp(referenceHeightRange.min, referenceHeightRange.max, factor);

        canvasScaler.referenceResolution = referenceResolution;
    }

    void OnDisable() {
    }
}
