/*
 * Missile contract that adds a fire call taking a start position, a direction, a target and an
 * owner transform.
 */
using UnityEngine;

internal interface ITargetingMissile : IMissile
{
    void Fire(Vector3 startPosition, Vector3 direction, Transform target, Transform owner);
}
