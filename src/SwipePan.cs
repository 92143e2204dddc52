/*
 * Turns a single touch inside this RectTransform into a walk direction. The touch delta is scaled
 * by its delta time, normalized to screen height and then passed to
 * MathUI.GetWalkDirectionFromJoystick.
 */
using UnityEngine;

public class SwipePan : Singleton<SwipePan> {
    private RectTransform rectTransform;

    public float speed;

	void Awake () {
        CacheSingleton(this);
        rectTransform = GetComponent<RectTransform>();
	}
	
	void Update () {
        if(Input.touchCount == 1) {
            Touch touch = Input.GetTouch(0);
            if(!rectTransform.Contains(touch.position)) {
                return;
            }
            Vector2 normalizedDelta = MathUI.NormalizePixelsToHeight(touch.deltaPosition * touch.deltaTime);

            Vector3 moveDirection = MathUI.GetWalkDirectionFromJoystick(normalizedDelta, false);
        }
	}
}
