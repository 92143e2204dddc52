/*
 * Builds an axis-aligned box from the positions of boundsObjects. On enable it either turns on a
 * FocusCamera or hands the box to LimitPositionCamera as override bounds, and on disable it
 * restores the normal bounds. Contains tests a transform against the box.
 */
using UnityEngine;

public class PartialBounds : MonoBehaviour, IGetBounds {
    public Transform[] boundsObjects;
    public bool focusCameraOnFirstTime;
    public bool focusEveryTime;

    private Bounds bounds;
    private FocusCamera focusCamera;

    private bool isBoundsSet;
    private bool hasBeenEnabled;
    public float timeToTargetOverride;

    void Awake() {
        MakeBounds();
        focusCamera = GetComponent<FocusCamera>();
    }

    void OnEnable() {
        if(focusEveryTime && hasBeenEnabled) {
            Debug.LogError("NO");
            focusCamera.enabled = true;
            return;
        }
        // hasBeenEnabled is set only here, so the focusEveryTime branch above can run only after
        // this first-time branch has run once.
        if(focusCameraOnFirstTime & !hasBeenEnabled) {
            focusCamera.enabled = true;
            hasBeenEnabled = true;
        }
        else {
            Singleton<LimitPositionCamera>.Instance.OverrideBounds(bounds);
        }
    }

    void Update() {
    }

    void OnDisable() {
        if(Singleton<LimitPositionCamera>.ExistsNoSearch) {
            Singleton<LimitPositionCamera>.Instance.UseNormalBounds();
        }
        if(focusCamera != null) {
            focusCamera.enabled = false;
        }

        isBoundsSet = false;
    }

    void MakeBounds() {
        if(boundsObjects.Length <= 2) {
            Debug.LogError("Not enough bounds");
        }

        bounds.center = boundsObjects[0].position;
        for(int i = 0; i < boundsObjects.Length; i++) {
            Vector3 encapsulatePoint = boundsObjects[i].position;
            encapsulatePoint.y = 0;
            bounds.Encapsulate(encapsulatePoint);
        }
        
        // The footprint points all sit at y 0, so adding points at y 1 and -1 gives the box at
        // least that vertical range for Contains.
        Vector3 zero = boundsObjects[0].position;
        zero.y = 1;
        bounds.Encapsulate(zero); 
        zero.y = -1;
        bounds.Encapsulate(zero); 
    }

    public bool Contains(Transform ninja) {
        return bounds.Contains(ninja.position);
    }

    public Bounds GetBounds() {
        return bounds;
    }
}
