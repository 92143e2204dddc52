using UnityEngine;

/// <summary>
/// Asked each time the follow camera needs its target, so the target may move or change between
/// calls.
/// </summary>
public delegate Vector3 GetTargetPositionDelegate();
