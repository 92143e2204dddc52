/*
 * Contract for a moving agent steered by destination, velocity or direction, with speed readouts
 * and commands to stop, resume or reset.
 */
using UnityEngine;

public interface IMoveAgent : IEnableDisable
{
	float MaxSpeed { get; set; }
	float NormalizedSpeed { get; }
	float CurrentSpeed { get; }

    void SetDestination(Target destination, float targetSpeed, bool automaticUpdate);
    void SetVelocity(Vector3 direction, float targetSpeed);
    void SetDirection(Vector3 direction);
    void ApplyInstantAcceleration();

    void ForceResume();
    void ForceStop();
    void Reset();

	bool IsMoving();
}
