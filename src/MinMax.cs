/*
 * A serializable float range whose IsValueInsideRange accepts min and max in either order and
 * includes both ends.
 */
using System;
using UnityEngine;

[Serializable]
public struct MinMax {
    public float min;
    public float max;

    public bool IsValueInsideRange(float val) {
        bool insideRange = false;
        insideRange = insideRange || val >= min && val <= max;
        insideRange = insideRange || val >= max && val <= min;
        return insideRange;
    }
}
