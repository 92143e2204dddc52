using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Free-form joystick, with nothing drawn: anywhere on its area a press sets the centre, and the
/// finger's offset from it sets the unit's direction and speed, relative to the camera. Going
/// past the radius drags the centre along behind the finger, so turning back answers at once.
/// </summary>
public class FreeFormJoystick : Singleton<FreeFormJoystick>, IPointerDownHandler, IPointerUpHandler, IFreezeable {
    PointerEventData eventData;
    Vector2 center;
    Vector2 direction;

    public float moveScale;

    float lastMoveScale;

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
    /// A fraction of the screen height.
    /// </summary>
    public float maxRadius;

    void Awake(){
        CacheSingleton(this);
    }

    void Update(){
        if(isFrozen) return;

        if(eventData != null){
            float radius = maxRadius * Screen.height;
            direction = eventData.position - center;
            if(direction.magnitude > radius){
                center = eventData.position - direction.normalized * radius;
                direction = eventData.position - center;
            }
            moveScale = sensitivitySpeed.Evaluate(direction.magnitude / radius);
        } else {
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

    public void OnPointerDown(PointerEventData eventData){
        // A second finger does not move the centre of the first.
        if(this.eventData != null) return;
        this.eventData = eventData;
        center = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData){
        if(this.eventData != eventData) return;
        this.eventData = null;
    }
}
