/*
 * Raises a turning speed as the remaining angle gets small. Below startBoostAtAngle the result
 * moves from targetSpeed toward maxSpeed, reaching maxSpeed at 0. At or above startBoostAtAngle it
 * stays at targetSpeed.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedBooster : IResetable
{
    public bool enabled;
    [ShowOnly] public bool inOperation;

    public float startBoostAtAngle;
    public float maxSpeed;

    [SerializeField]
    [ShowOnly]
    float normalizedAngle;

    [ShowOnly] public float deltaAngle;

    public float Boost(float deltaAngle, float targetSpeed)
    {
        this.deltaAngle = deltaAngle;

        // For example, with startBoostAtAngle 30 and deltaAngle 10 this gives 1 - 0.333 = 0.667.
        // With targetSpeed 2 and maxSpeed 8, the result is 6.
        normalizedAngle = 1f - Mathf.InverseLerp(0, startBoostAtAngle, deltaAngle);

        // inOperation is true only while deltaAngle is below startBoostAtAngle.
        if(normalizedAngle <= 0)
        {
            inOperation = false;
        }
        else
        {
            inOperation = true;
        }

        return Mathf.Lerp(targetSpeed, maxSpeed, normalizedAngle);
    }

    public void Reset()
    {
        inOperation = false;
    }
}
