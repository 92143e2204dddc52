/*
 * Accepts either a pathfinding Path or a plain list of Vector3 points.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

interface INavGridEffect
{
    void SetPath(Path path);
    void SetVectorPath(List<Vector3> vectorPath);
}
