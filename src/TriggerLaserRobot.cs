/*
 * Forwards every collider that enters or leaves this trigger to the detection robot's Detect or
 * UnDetect, without any filtering.
 */
using UnityEngine;

public class TriggerLaserRobot : MonoBehaviour {

    public DetectionRobot detectionRobot;

    private void Awake() {

    }

    private void OnTriggerEnter(Collider other) {
        detectionRobot.Detect(other.transform);
    }

    private void OnTriggerExit(Collider other) {
        detectionRobot.UnDetect(other.transform);
    }
}
