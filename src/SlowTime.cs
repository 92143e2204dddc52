/*
 * Drives the time scale along an animation curve that advances by unscaled time multiplied by
 * speed. Once the counter passes length the component disables itself, and disabling restores a
 * scale of 1 when TimeManager exists.
 */
using UnityEngine;

public class SlowTime : MonoBehaviour, IResetable {

    public AnimationCurve timeCurve;

    public float speed;
    public float length;

    private float counter = 0.0f;

    private float value;

    // Use this for initialization
    void Awake () {
    }

    void OnEnable() {
        counter = 0.0f;
    }

	// Update is called once per frame
	void Update () {

        // Evaluating before advancing means the first frame uses curve time 0.
        value = timeCurve.Evaluate(counter);
        counter += Time.unscaledDeltaTime * speed;

        TimeManager.Instance.SetTimeScaleRaw(value);

        if (counter > length) {
            this.enabled = false;
        }
    }

    void OnDisable() {
        if (TimeManager.Exists) {
            TimeManager.Instance.SetTimeScaleRaw(1.0f);
        }

        counter = 0.0f;
    }

    public void Reset() {
        counter = 0.0f;
    }
}
