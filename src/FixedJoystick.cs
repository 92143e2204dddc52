/*
 * Moves a knob from its parent's center toward a pressed pointer, within a radius, and sends
 * movement relative to the camera to MinionManager. Pointer down and begin drag store the event
 * data, and pointer up and end drag clear it. While data is stored, each update puts the knob at
 * the clamped pointer offset and takes moveScale from sensitivitySpeed at the knob's fraction of
 * the radius. With no data, the knob eases back to center and moveScale is zero. Crossing into
 * motion raises the started-moving event, and dropping to rest stops the current movement once;
 * Frozen suspends all of this.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Singleton<FixedJoystick>, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerUpHandler, IPointerDownHandler, IFreezeable {
    RectTransform imageTransform, parentTransform;

    public PointerEventData eventData;
    Vector3 direction;

    Vector2 newPosition;

    Vector3 cameraDirection;
    Quaternion cameraRotation;
    Vector3 cameraEuler;
    Vector3 newEuler;
    Vector3 joystickDirection;
    Vector3 walkDirection;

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

    public float maxRadius;

    public float returnSpeed;

    public bool squareJoystick;
	
    void Awake () {
        CacheSingleton(this);
	}

    private void Start(){
        //GET ALL NEEDED COMPONENTS
        imageTransform = GetComponent<RectTransform>();
        parentTransform = transform.parent.GetComponent<RectTransform>();
        // maxRadius is a fraction of half the parent height: 0.8 on a 200-unit parent gives 80
        // units. Move recomputes it each frame, so a resized parent takes effect.
        normalizedMaxRadius = maxRadius * parentTransform.rect.height * 0.5f;
    }

    void Update(){
        JoystickUpdate();
    }

    void JoystickUpdate(){
        // While frozen, the knob stays put and neither movement nor a stop is sent.
        if(isFrozen) return;
        if(eventData != null){
            Move();
        } else {
            Return();
        }

        if(Camera.main){
            CalculateWalkDirection();
        }

        // Fires only on the frame that goes from rest (0.001 or less) to moving, not on every
        // moving frame.
        if(lastMoveScale <= 0.001f && moveScale > 0.001f){
            InputEventManager.Instance.RaiseOnStartedMovingJoystick();
        }

        if(moveScale > 0.001f){
            MinionManager.Instance.InitiateMovement(walkDirection, moveScale);
        } else if (!Mathf.Approximately(moveScale, lastMoveScale)){
            MinionManager.Instance.StopCurrent();
        }
        lastMoveScale = moveScale;
    }

    void CalculateMoveSpeed(){
        // direction is already clamped to the radius, so the curve gets 0..1; 40 units on an
        // 80-unit radius gives 0.5.
        float normalizedDirection = direction.magnitude / normalizedMaxRadius;
        moveScale = sensitivitySpeed.Evaluate(normalizedDirection);
    }

    void Move(){
        //CALCULATE MOVE DIRECTION AND MOVE TO IT
        if(eventData != null){
            normalizedMaxRadius = maxRadius * parentTransform.rect.height * 0.5f;
            // The offset from the parent center is in screen space; ClampMagnitude limits its
            // length while keeping its heading.
            direction = (Vector3)eventData.position - parentTransform.position;
            direction = Vector2.ClampMagnitude(direction, normalizedMaxRadius);
            newPosition = (Vector2)parentTransform.position + (Vector2)direction;
            imageTransform.position = newPosition;
            CalculateMoveSpeed();
        }
    }

    void Return(){
        //REMOVE JOYSTICK BACK TO THE CENTER
        imageTransform.position = Vector3.MoveTowards(imageTransform.position, parentTransform.position, returnSpeed * Time.unscaledDeltaTime);
        // direction keeps its last value, so walkDirection still points the last way; only the
        // zero scale stops the minions.
        moveScale = 0;
    }

    void CalculateWalkDirection(){
        //CALCULATE WALK DIRECTION FOR TOP-DOWN CAMERA
        cameraDirection = Camera.main.transform.forward;
        cameraRotation = Quaternion.LookRotation(cameraDirection);
        cameraEuler = cameraRotation.eulerAngles;
        newEuler = cameraEuler;
        newEuler.x = 0;

        joystickDirection.x = direction.x;
        joystickDirection.z = direction.y;

        // A zero direction normalizes to the zero vector.
        joystickDirection = joystickDirection.normalized;

        walkDirection = Quaternion.Euler(newEuler) * joystickDirection;
    }

    public void OnPointerUp(PointerEventData eventData){
        this.eventData = null;
    }

    public void OnPointerDown(PointerEventData eventData){
        // Updating right away lets the press act in the same frame instead of waiting for Update.
        this.eventData = eventData;
        JoystickUpdate();
    }

    public void OnBeginDrag(PointerEventData eventData){
        this.eventData = eventData;
        JoystickUpdate();
    }

    public void OnDrag(PointerEventData eventData){
        // Reads the eventData stored by a press or begin drag; nothing is stored here.
        JoystickUpdate();
    }

    public void OnEndDrag(PointerEventData eventData){
        this.eventData = null;
    }
}
