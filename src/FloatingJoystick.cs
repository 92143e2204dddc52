using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Floating joystick. PositionFloatingJoystick puts its parent where the finger lands and hands it
/// the pointer; the knob then follows the pointer within a radius of the parent, and the offset
/// sets the unit's direction and speed, relative to the camera.
/// </summary>
public class FloatingJoystick : Singleton<FloatingJoystick>, IFreezeable {
    RectTransform imageTransform, parentTransform;

    PointerEventData eventData;
    Vector3 direction;

    /// <summary>
    /// The pointer holding the joystick, null while nobody does.
    /// </summary>
    public PointerEventData EventData {
        get {
            return eventData;
        }
    }

    public float moveScale;

    float lastMoveScale;

    float normalizedMaxRadius;

    bool isFrozen;

    public bool Frozen {
        get {
            return isFrozen;
        }
        set {
            isFrozen = value;
        }
    }

    public AnimationCurve sensitivitySpeed;

    /// <summary>
    /// A fraction of half the parent's height, as for the fixed joystick.
    /// </summary>
    public float maxRadius;

    void Awake(){
        CacheSingleton(this);
        imageTransform = GetComponent<RectTransform>();
        parentTransform = transform.parent.GetComponent<RectTransform>();
    }

    void Update(){
        // While frozen, the knob, speed and unit commands all stay as they are.
        if(isFrozen) return;

        if(eventData != null){
            Move();
        } else {
            imageTransform.position = parentTransform.position;
            moveScale = 0;
        }

        if(lastMoveScale <= 0.001f && moveScale > 0.001f){
            InputEventManager.Instance.RaiseOnStartedMovingJoystick();
        }

        if(moveScale > 0.001f){
            if(Camera.main){
                MinionManager.Instance.InitiateMovement(MathUI.GetWalkDirectionFromJoystick(direction, true), moveScale);
            }
        } else if(!Mathf.Approximately(moveScale, lastMoveScale)){
            MinionManager.Instance.StopCurrent();
        }
        lastMoveScale = moveScale;
    }

    void Move(){
        normalizedMaxRadius = maxRadius * parentTransform.rect.height * 0.5f;
        direction = (Vector3)eventData.position - parentTransform.position;
        // Clamping keeps the knob inside the circle, so the curve input never goes above 1.
        direction = Vector2.ClampMagnitude(direction, normalizedMaxRadius);
        imageTransform.position = (Vector2)parentTransform.position + (Vector2)direction;
        moveScale = sensitivitySpeed.Evaluate(direction.magnitude / normalizedMaxRadius);
    }

    /// <summary>
    /// Takes the pointer that pressed; its position is read every frame until Disable.
    /// </summary>
    public void Enable(PointerEventData eventData){
        this.eventData = eventData;
    }

    /// <summary>
    /// The knob returns to the centre and the unit stops on the next update.
    /// </summary>
    public void Disable(){
        eventData = null;
    }
}
