/*
 * Single-method contract that takes a Transform to stop detecting, via UnDetect.
 */
using UnityEngine;

internal interface IUnDetectingTransform
{
    void UnDetect(Transform transform);
}
