/*
 * On pointer press, steps the main camera's zoom by the signed increment: orthographic size for
 * orthographic cameras, otherwise field of view.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SizeButton : MonoBehaviour, IPointerDownHandler {
    [Range(-1f, 1f)]
    public float increment;

    public void OnPointerDown(PointerEventData eventData) {
        // The press is ignored unless MainCamera.ExistsNoSearch is true and the instance has a
        // camera.
        if (MainCamera.ExistsNoSearch && MainCamera.Instance.Cam) {
            if (MainCamera.Instance.Cam.orthographic) {
                MainCamera.Instance.IncrementOrthoSize(increment, true);
            } else {
                MainCamera.Instance.IncrementFOV(increment, true);
                // Only this perspective path copies the resulting field of view into
                // GlobalSettings.Size.
                GlobalSettings.Instance.Size = MainCamera.Instance.Cam.fieldOfView;
            }
        }
    }
}
