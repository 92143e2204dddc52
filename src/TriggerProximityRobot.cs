/*
 * Passes every collider that enters this trigger to DetectOverride on the detection robot.
 */
using UnityEngine;

public class TriggerProximityRobot : MonoBehaviour {

    public DetectionRobot detectionRobot;

    private void OnTriggerEnter(Collider other) {
        detectionRobot.DetectOverride(other.transform);
    }
}
