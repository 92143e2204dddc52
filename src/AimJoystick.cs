/*
 * Turns a held pointer into an aim direction and a movement speed for MinionManager, with
 * FloatingJoystick switched off while this component is enabled. Initialize stores the pointer and
 * places the background and handle under it. From then on, each Update turns the handle toward the
 * pointer and maps the handle's facing into a ground direction relative to the camera. The turn
 * rate and the move speed grow with the pointer's distance from the background. OnEnable snaps the
 * handle at once if a pointer is already stored, and Reset clears the pointer so Update stops
 * sending movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AimJoystick : Singleton<AimJoystick> {
    PointerEventData eventData;

    CanvasGroup canvasGroup;

    float moveSpeed;

    public Image backgroundImage, handleImage;

    public InterpolationType rotationInterpolationType;

    public RectTransform background;

    public RectTransform handle;

    public MinMax rotationRadius;

    public MinMax joystickSpeed;

    public MinMax movementSpeed;

    void Awake(){
        CacheSingleton(this);
        SetJoystickVisibility(false);
    }

    void OnEnable(){
        // Runs only if Initialize has already stored a pointer; the instant rotation keeps the
        // handle from sweeping over from its old angle.
        if(eventData != null){
            Rotate(true, out moveSpeed);
            SetJoystickVisibility(true);
            FloatingJoystick.Instance.enabled = false;
        }
    }

    void Update(){
        // With no stored pointer there is no direction, so no movement is sent.
        if(eventData == null) return;

        Vector3 direction = Rotate(false, out moveSpeed);

        // GetWalkDirection reads Camera.main, so movement is skipped on frames without a main
        // camera.
        if(Camera.main){
            Vector3 walkDirection = GetWalkDirection(direction);
            MinionManager.Instance.InitiateMovement(walkDirection, moveSpeed);
        }

        SetJoystickVisibility(true);
    }

    void OnDisable(){
        FloatingJoystick.Instance.enabled = true;
    }

    void SetJoystickVisibility(bool isVisible){
        // Writes only when the state changes, and backgroundImage.enabled stands for both images.
        if(isVisible != backgroundImage.enabled){
            backgroundImage.enabled = isVisible;
            handleImage.enabled = isVisible;
        }
    }

    /// <summary>
    /// Distance from the background center is divided by the background width, then mapped to 0..1
    /// between rotationRadius.min and max (InverseLerp clamps it). For example, with a radius of
    /// 0.2..0.6, a pointer 0.4 widths away gives 0.5. That value is shaped by
    /// rotationInterpolationType and passed with joystickSpeed and with movementSpeed to
    /// Mathm.DeNormalize, giving the turn rate and the speed that is output.
    /// </summary>
    Vector3 Rotate(bool instant, out float movementSpeed){
        Vector2 difference = eventData.position - (Vector2)background.position;
        float distance = Vector2.Distance(eventData.position, background.position) / background.rect.width;
        float normalized = Mathf.InverseLerp(rotationRadius.min, rotationRadius.max, distance);
        float speedInterpolation = Mathm.Interpolate(0, 1, normalized, rotationInterpolationType);
        float speed = Mathm.DeNormalize(speedInterpolation, joystickSpeed);
        movementSpeed = Mathm.DeNormalize(speedInterpolation, this.movementSpeed);

        Quaternion targetRotation = UIExtensions.GetZRotation(difference);

        Quaternion rotation;

        if(instant){
            rotation = targetRotation;
        } else {
            // RotateTowards turns at most speed degrees per second; unscaled time keeps the handle
            // turning when the time scale is slowed or zero.
            rotation = Quaternion.RotateTowards(handle.rotation, targetRotation, Time.unscaledDeltaTime * speed);
        }

        // The handle's rotated right axis is the aim direction, so the aim lags the pointer when
        // rotation is not instant.
        Vector2 aimDirection = rotation * Vector3.right;
        handle.rotation = rotation;

        return aimDirection;
    }

    Vector3 GetWalkDirection(Vector2 direction){
        //CALCULATE WALK DIRECTION FOR TOP-DOWN CAMERA
        Vector3 cameraDirection = Camera.main.transform.forward;
        Quaternion cameraRotation = Quaternion.LookRotation(cameraDirection);
        Vector3 cameraEuler = cameraRotation.eulerAngles;
        Vector3 newEuler = cameraEuler;
        // Zeroing the pitch leaves only the camera's heading, so pushing the stick up walks
        // forward on flat ground even under a tilted top-down camera.
        newEuler.x = 0;

        Vector3 joystickDirection = Vector3.zero;
        // Screen x maps to world x and screen y maps to world z, the ground plane.
        joystickDirection.x = direction.x;
        joystickDirection.z = direction.y;

        // The direction has unit length; speed is passed to MinionManager separately.
        joystickDirection = joystickDirection.normalized;

        return Quaternion.Euler(newEuler) * joystickDirection;
    }

    public void Initialize(PointerEventData eventData){
        this.eventData = eventData;
        // Both parts appear where the touch began, so the first offset is zero.
        background.position = eventData.position;
        handle.position = eventData.position;
    }

    public void Enable(){
        enabled = true;
    }

    public void Disable(){
        enabled = false;
        SetJoystickVisibility(false);
    }

    /// <summary>
    /// The component stays enabled; Update just returns until the next Initialize.
    /// </summary>
    public void Reset(){
        eventData = null;
        SetJoystickVisibility(false);
    }
}
