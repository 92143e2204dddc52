/*
 * Pooled spark effect that registers itself with the effects pool in Awake and switches its
 * navigation component and SparkTrail on and off together. Initialize uses only the start
 * position. Prewarm points a two-vertex line at a spot in front of the camera and turns the line
 * and the trail on for a single frame.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class SparkEffectLEGACY : ObjectPoolItem, INavGridEffect, IIdentificable, IPrewarmable
{
    private INavGridSlave iNavGridSlave;
    private SparkTrail sparkTrail;
    private LineRenderer lineRenderer;
    
    private int id;
    private Transform tf;


    public int ID
    {
        get { return id;}
        set { id = value; }
    }

    
    private void Awake()
    {
        this.iNavGridSlave = GetComponent<INavGridSlave>();
        this.lineRenderer = GetComponentInChildren<LineRenderer>();
        this.sparkTrail = GetComponent<SparkTrail>();
        this.tf = transform;

        Singleton<EffectsPool>.Instance.Register<SparkEffectLEGACY>(this);
    }

    /// <summary>
    /// Both components stay on from this call until the end of the current frame; switching
    /// sparkTrail on runs its OnEnable, which starts its coroutine, and switching it off stops that
    /// coroutine again.
    /// </summary>
    IEnumerator EnableForOneFrame()
    {
        lineRenderer.enabled = true;
        sparkTrail.enabled = true;
        yield return new WaitForEndOfFrame();
        lineRenderer.enabled = false;
        sparkTrail.enabled = false;
    }
    public void SetPath(Path path)
    {
    }

    public void SetVectorPath(List<Vector3> vectorPath)
    {
    }

    public void Initialize(Vector3 startPosition, Vector3 endPosition)
    {
        tf.position = startPosition;
    }

    /// <summary>
    /// SparkTrail's OnEnable reads its path from the same slave component that is enabled on the
    /// line before.
    /// </summary>
    public void Enable()
    {
        this.iNavGridSlave.Enable();
        this.sparkTrail.enabled = true;
    }

    public void Disable()
    {
        this.iNavGridSlave.Disable();
        this.sparkTrail.enabled = false;
    }

    public void Prewarm()
    {
        // Both ends get the same camera-front point, so the line has zero length.
        this.lineRenderer.SetVertexCount(2);
        this.lineRenderer.SetPosition(0, Singleton<MainCamera>.Instance.FrontOfCamera);
        this.lineRenderer.SetPosition(1, Singleton<MainCamera>.Instance.FrontOfCamera);

        StartCoroutine(EnableForOneFrame());
    }
}
