/*
 * Runs a pooled noise effect. A sphere trigger grows from radius zero to colliderMaxRadius while
 * the MakingNoise animation plays, and each INotice it touches is sent toward a navmesh point.
 * Awake registers the effect with EffectsPool and hides the renderer. Enabling it, directly or
 * through Prewarm, resets the radius and growth timer and starts the animation. Callers set
 * position, size, owner, deny notice and noise owner through the setters. When a noise owner is
 * set, it picks the walk target for each notice and takes back rejected ones. Once the animation
 * has settled in IdleNoise, the component disables itself, and OnDisable clears every reference
 * and releases the effect to the pool.
 */
using UnityEngine;
using UnityEngine.AI;

public class NoiseLampEffect : ObjectPoolItem, IPrewarmable, INoiseEffect
{
    private Transform tf;
    private Transform owner;
    private new Renderer renderer;
    private Animator animator;
    private AnimatorStateInfo animatorStateInfo; 
    private SphereCollider sphereCollider;
    private INotice denyNotice;
    private INoiseOwner iNoiseOwner;
    private Transform walkPosition;
    private bool followOwner;
    /// <summary>
    /// Set in Update when MakingNoise finishes and cleared only in OnDisable.
    /// </summary>
    public bool isComplete;
    public float colliderGrowTime;
    public float colliderMaxRadius;
    private float growTimeCnt;

    public bool FollowOwner
    {
        get { return followOwner; }
        set { followOwner = value; }
    }

    void Awake()
    {
        Singleton<EffectsPool>.Instance.Register(this);

        tf = transform;
        renderer = GetComponent<Renderer>();
        animator = GetComponent<Animator>();
        sphereCollider = GetComponent<SphereCollider>();

        renderer.enabled = false;
        animator.enabled = false;
        sphereCollider.radius = 0.0f;
    }

    void OnEnable()
    {
        // The radius is reset here as well as in Awake, so a reused effect starts its trigger
        // small instead of at the last run's full radius.
        sphereCollider.radius = 0.0f;
        sphereCollider.enabled = true;
        animator.enabled = true;
        animator.SetBool(AnimatorHash.Enabled, true);
        growTimeCnt = 0.0f;
    }

    void Update()
    {
        if (followOwner)
        {
            tf.position = owner.position;
        }

        // Setting Enabled to false once lets the animator leave MakingNoise, and isComplete keeps
        // this from repeating every frame.
        if (animator.IsAnimationComplete(AnimatorHash.MakingNoise) && !isComplete)
        {
            isComplete = true;
            animator.SetBool(AnimatorHash.Enabled, false);
        }

        // Waiting for IdleNoise with no transition running keeps the effect alive until its
        // closing animation has played.
        if (isComplete && animator.IsCurrentAnimation(AnimatorHash.IdleNoise) && !animator.IsInTransition(0))
        {
            enabled = false;
        }

        growTimeCnt += Time.deltaTime;
        // The radius grows linearly and stops at the maximum: with colliderGrowTime 0.5 and
        // colliderMaxRadius 4, 0.25 s gives 2 and 0.6 s gives 4.
        sphereCollider.radius = Mathf.Clamp((growTimeCnt / colliderGrowTime) * colliderMaxRadius, 0.0f, colliderMaxRadius);
    }

    void OnDisable()
    {
        sphereCollider.enabled = false;
        owner = null;
        followOwner = false;
        isComplete = false;
        animator.enabled = false;
        denyNotice = null;
        iNoiseOwner = null;
        // The effect is released last, after every per-use reference is cleared, so it carries
        // nothing into its next use.
        Singleton<EffectsPool>.Instance.Release(this);
    }

    void OnTriggerEnter(Collider other)
    {
        // Without an owner, the effect itself is passed to AddPosition as the source.
        if (!owner)
            owner = tf;

        var simpleNotice = other.GetComponent<ISimpleNotice>();
        if (simpleNotice != null)
        {
            simpleNotice.Enable();
        }

        var other_trigger = other.GetComponent<INotice>();

        if (other_trigger == null)
            return;

        // The deny notice set through SetDenyNotice is never sent by this noise.
        if (denyNotice != null && other_trigger == denyNotice) //계속 지나가다가 마주치는 문제발생
            return;

        if (iNoiseOwner != null)
        {
            walkPosition = iNoiseOwner.GetWalkPosition(other_trigger, other.transform.position);
        }
        else
        {
            walkPosition = tf;
        }

        // The noise owner may return null, in which case this notice gets nothing.
        if (walkPosition == null)
            return;

        NavMeshHit hit;
        // Snaps the walk target onto the navmesh within 20 units, searching all areas; a target
        // with no navmesh that near is not given to the guard.
        bool sampled = NavMesh.SamplePosition(walkPosition.position, out hit, 20.0f, NavMesh.AllAreas);


        // The && short-circuits, so AddPosition is never called for a point that failed sampling.
        bool success = sampled && other_trigger.AddPosition(owner, hit.position, true, iNoiseOwner, walkPosition, true);

        // A rejected or unreachable position is handed back so the noise owner can give it to another guard.
        if (!success && iNoiseOwner != null)
        {
            iNoiseOwner.DiscardNoisePosition(walkPosition, other_trigger);
        }
    }

    public void SetPosition(Vector3 position)
    {
        // The effect is lifted 0.1 units above the given point.
        tf.position = position + Vector3.up * 0.1f;
    }

    public void SetSize(float size)
    {
        tf.localScale = new Vector3(size, size, size);
    }

    public void SetOwner(Transform owner)
    {
        this.owner = owner;
    }

    public void Prewarm()
    {
        tf.position = Singleton<MainCamera>.Instance.FrontOfCamera;
        enabled = true;
    }

    public void SetDenyNotice(INotice denyNotice)
    {
        this.denyNotice = denyNotice;
    }

    public void SetNoiseOwner(INoiseOwner iNoiseOwner)
    {
        this.iNoiseOwner = iNoiseOwner;
    }
}
