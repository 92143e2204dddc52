/*
 * Time source contract that exposes delta time, smoothed delta time and time scale, plus delta
 * time for each TimeMode.
 */
using UnityEngine;

internal interface ITime
{
    float deltaTime { get; }
    float smoothDeltaTime { get; }
    float timeScale { get; }
    float GetDeltaTime(TimeMode timeMode);
}
