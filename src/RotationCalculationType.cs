/*
 * Serializable rotation calculation methods, where OldSystem is zero and so the default.
 */
using System;

[Serializable]
public enum RotationCalculationType
{
    OldSystem = 0,
    MoveTowards,
    SmoothDamp
}
