/*
 * Exposes this GameObject's Camera component, cached in Awake, through the ICamera interface.
 */
using UnityEngine;

public class FakeCamera : Singleton<FakeCamera>, ICamera {

    private Camera cam;

    public Camera Cam {
        get { return cam; }
    }

    private void Awake() {
        cam = GetComponent<Camera>();
    }

}
