/*
 * A held UI button that keeps adding a fixed increment to the follow camera's angle and copies the
 * result into level and global settings. A press steps once right away, and Update then repeats
 * the step every incrementStepTime while doIncrement stays set. Releasing the button or leaving it
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AngleButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler, ICameraAngle {
    [Range(-10.0f, 10.0f)]
    public float increment;

    private float cnt = 0.0f;
    private float stepTimeCnt = 0.0f;

    private float alterTimeOut = 0.6f;
    private float incrementStepTime = 0.05f;

    private bool doIncrement = false;
    private bool shouldDisable = false;

    private float angle;
    public float Angle {
        get { return angle; }
    }


	void Update () {
	    cnt += Time.deltaTime;
        stepTimeCnt += Time.deltaTime;

        if (doIncrement && stepTimeCnt > incrementStepTime) {
            stepTimeCnt = 0.0f;
            Increment();
        }
	}

    private void Increment() {
        // Nothing changes unless both the main camera and SmoothFollow exist, so presses made
        // before they are loaded are ignored.
        if (MainCamera.ExistsNoSearch && MainCamera.Instance.Cam && SmoothFollow.ExistsNoSearch) {
                SmoothFollow.Instance.Angle += increment;
                // The angle is read back from SmoothFollow instead of being computed here, so the
                // settings receive whatever value SmoothFollow reports after the addition.
                angle = SmoothFollow.Instance.Angle;

            LevelSettings.Instance.playerSettings.CopyPropertiesFrom(this);
            GlobalSettings.Instance.Angle = angle;

            cnt = 0;
            enabled = true;
        }
    }

    public void OnPointerDown(PointerEventData eventData) {
        shouldDisable = true;
        doIncrement = true;
        // A press steps immediately, and Update repeats the step once it has been held for
        // incrementStepTime.
        stepTimeCnt = 0.0f;
        Increment();
    }

    public void OnPointerExit(PointerEventData eventData) {
        doIncrement = false;
    }

    public void OnPointerUp(PointerEventData eventData) {
        doIncrement = false;
    }

}
