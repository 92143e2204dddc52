/*
 * Serializable speeds for shoulder left-right, head left-right and head up-down movement.
 */
using System;

[Serializable]
public struct LookSettings
{
    public float shoulderLeftRightSpeed;
    public float headLeftRightSpeed;
    public float headUpDownSpeed;
}
