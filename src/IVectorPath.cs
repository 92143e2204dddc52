/*
 * Exposes a readable and writable list of Vector3 points that form a path.
 */
using UnityEngine;
using System.Collections.Generic;

internal interface IVectorPath
{
    List<Vector3> VectorPath { get; set; }
}
