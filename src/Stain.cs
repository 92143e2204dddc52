/*
 * Pooled ground stain that plays its legacy animation when enabled, switches itself off once that
 * animation ends, and on disable hides its renderer and goes back to the effects pool. It can be
 * placed at any point or on the floor at floorOffset height.
 */
using UnityEngine;

public class Stain : ObjectPoolItem, IEffect, IGroundEffect
{
    [Range(0f, 1f)] public float floorOffset = 0.1f;

    Animation legacyAnimation;
    Renderer baseRenderer;
    Transform tf;


    private void Awake()
    {
        Singleton<EffectsPool>.Instance.Register<Stain>(this);

        this.tf = transform;
        this.legacyAnimation = GetComponent<Animation>();
        this.baseRenderer = GetComponentInChildren<Renderer>();
    }

    private void OnEnable()
    {
        this.legacyAnimation.Play();
        this.baseRenderer.enabled = true;
    }

    void Update()
    {
        // Polled each frame; disabling the component runs OnDisable, which hands the stain back to
        // the pool.
        if (!this.legacyAnimation.isPlaying)
            this.enabled = false;
    }

    private void OnDisable()
    {
        if (this.baseRenderer != null)
        {
            this.baseRenderer.enabled = false;
        }

        // Release is attempted only while the pool singleton exists.
        if (Singleton<EffectsPool>.Exists)
        {
            Singleton<EffectsPool>.Instance.Release<Stain>(this);
        }
    }

    public void SetPosition(Vector3 position)
    {
        this.tf.position = position;
    }

    public void SetFloorPosition(float x, float z)
    {
        Vector3 position;

        position.x = x;
        // Height always comes from floorOffset, so only x and z come from the caller.
        position.y = this.floorOffset;
        position.z = z;
        
        this.tf.position = position;
    }
}
