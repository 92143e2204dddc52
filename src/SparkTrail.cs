/*
 * Moves a spark transform along the path held by a sibling navigation component, one path point
 * per frame, looping from the last point back to the first for as long as it stays enabled.
 * OnEnable takes the current path and starts the coroutine, and OnDisable hides both renderers and
 * stops it.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class SparkTrail : MonoBehaviour
{
    private Path navGridPath;
    private INavGridSlave iNavGridSlave;
    public Transform sparkTransform;
    public MeshRenderer sparkRenderer;
    public TrailRenderer trailRenderer;
    

    void Awake()
    {
        this.iNavGridSlave = GetComponent<INavGridSlave>();
    }

    private void OnEnable()
    {
        // A path assigned to the slave later is picked up by SparkRoutine, which reads it again
        // each frame while there is none.
        this.navGridPath = this.iNavGridSlave.NavGridPath;

        if (this.navGridPath != null)
        {
            this.sparkTransform.position = this.navGridPath.vectorPath[this.navGridPath.vectorPath.Count-1];

            foreach (var position in this.navGridPath.vectorPath)
            {
                Debug.Log(position);
            }
        }
        else
        {
            // Without a path the renderers come on at once, while sparkTransform stays where it
            // was until a path arrives.
            this.sparkRenderer.enabled = true;
            this.trailRenderer.enabled = true;
        }

        StartCoroutine(SparkRoutine());
    }

    private void OnDisable()
    {
        this.sparkRenderer.enabled = false;
        this.trailRenderer.enabled = false;
        StopAllCoroutines();
    }

    private IEnumerator SparkRoutine()
    {
        while (this.navGridPath == null)
        {
            yield return null;
            this.navGridPath = this.iNavGridSlave.NavGridPath;
        }
        
        this.sparkTransform.position = this.navGridPath.vectorPath[0];
        this.sparkRenderer.enabled = true;
        this.trailRenderer.enabled = true;
        
        while (true)
        {
            // Each frame moves one point whatever the spacing or frame time, so the apparent speed
            // depends on both; after the last point the loop restarts at index 0.
            for (int i = 0; i < this.navGridPath.vectorPath.Count; i++)
            {
                this.sparkTransform.position = this.navGridPath.vectorPath[i];
                yield return null;
            }
        }
    }

}
