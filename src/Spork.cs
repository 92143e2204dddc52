using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spark head that runs along a path at speed, floorOffset above the floor, and switches itself off
/// at the path's end. Its TrailSpork children are switched on when a path is set and follow the
/// path from wherever the spork is.
/// </summary>
public class Spork : MonoBehaviour
{
    private List<Vector3> vectorPath;
    private int pathIndex;
    private Vector3 pathPosition;

    public float speed;
    public float floorOffset;

    /// <summary>
    /// Setting a path starts the run from its first point.
    /// </summary>
    public List<Vector3> VectorPath
    {
        get { return vectorPath; }
        set
        {
            vectorPath = value;
            pathIndex = 0;
            if (vectorPath == null || vectorPath.Count == 0)
            {
                enabled = false;
                return;
            }

            pathPosition = vectorPath[0];
            MoveTo(pathPosition);
            enabled = true;

            TrailSpork[] trails = GetComponentsInChildren<TrailSpork>(true);
            for (int i = 0; i < trails.Length; i++)
            {
                trails[i].enabled = true;
            }
        }
    }

    /// <summary>
    /// The index of the path point the spork last passed; it is on the segment to the next one.
    /// </summary>
    public int PathIndex
    {
        get { return pathIndex; }
    }

    public Vector3 PathPosition
    {
        get { return pathPosition; }
    }

    void Update()
    {
        if (vectorPath == null || pathIndex >= vectorPath.Count - 1)
        {
            enabled = false;
            return;
        }

        // The distance of one frame may pass several points; what is left over after a point is
        // spent on the next segment.
        float step = speed * Time.deltaTime;
        while (step > 0f && pathIndex < vectorPath.Count - 1)
        {
            Vector3 next = vectorPath[pathIndex + 1];
            float toNext = Vector3.Distance(pathPosition, next);
            if (step < toNext)
            {
                pathPosition = Vector3.MoveTowards(pathPosition, next, step);
                step = 0f;
            }
            else
            {
                pathPosition = next;
                pathIndex++;
                step -= toNext;
            }
        }

        MoveTo(pathPosition);
    }

    private void MoveTo(Vector3 position)
    {
        position.y = floorOffset;
        transform.position = position;
    }
}
