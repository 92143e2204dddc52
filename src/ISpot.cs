/*
 * Enablable contract for adding target transforms, with a separate forced variant.
 */
using UnityEngine;

internal interface ISpot : IEnablable
{
    void AddTarget(Transform target);
    void ForceAddTarget(Transform target);
}
