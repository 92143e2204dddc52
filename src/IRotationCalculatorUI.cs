/*
 * Computes a rotation from pointer input: it is initialized with event data, then queried with or
 * without an explicit angle, within settable angle limits.
 */
using UnityEngine;
using UnityEngine.EventSystems;

internal interface IRotationCalculatorUI
{
    Quaternion BaseRotation { get; }
    PointerEventData EventData { get; }
    Vector2 ReferencePosition { get; }
    Vector2 AngleLimits { get; set; }

    void Initialize(PointerEventData eventData);
    Quaternion GetRotation();
    Quaternion GetRotation(float angle);
}
