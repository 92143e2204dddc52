/*
 * A debug component that starts five looping coroutines on enable. Each one logs how much real
 * time its one-second real-time wait actually took. Meanwhile Update forces Time.timeScale to the
 * inspector value.
 */
using UnityEngine;
using System.Collections;


public class CoroutineTest : MonoBehaviour {

    public float timeScale;

    // Use this for initialization
    void Awake() {
    }

    void OnEnable() {
        StartCoroutine(TestRoutine(1));
        StartCoroutine(TestRoutine(2));
        StartCoroutine(TestRoutine(3));
        StartCoroutine(TestRoutine(4));
        StartCoroutine(TestRoutine(5));
    }

    // Update is called once per frame
    void Update() {
        // Writing the scale every frame overrides any other script that changes it while this
        // component is active.
        Time.timeScale = timeScale;
    }

    void OnDisable() {
        StopAllCoroutines();
    }

    IEnumerator TestRoutine(int index) {


        while (true) {
            float time = 0.0f;

            time = Time.realtimeSinceStartup;

            yield return Yielders.GetRealTime(1.0f);

            Debug.Log(index + " Time to complete: " + (Time.realtimeSinceStartup - time).ToString());
        }
    }
}
