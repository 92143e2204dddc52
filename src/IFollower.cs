/*
 * Contract for following a Transform target with adjustable forward speed, gain and draggle
 * distance.
 */
using UnityEngine;

public interface IFollower : IEnableDisable, IResetable
{
	bool Enabled { get; }
	float ForwardSpeed { get; set; }
	float Gain { get; set; }
	float DraggleDistance { get; set; }
    void ForceExitInline();
    void SetTarget(Transform target, float draggleDistance);
}
