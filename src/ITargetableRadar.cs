/*
 * Exposes one read-only Transform property, GetRadarTarget, for use in radar targeting.
 */
using UnityEngine;

internal interface ITargetableRadar
{
    Transform GetRadarTarget { get; }
}
