/*
 * Runs a pooled noise effect whose sphere trigger grows to colliderMaxRadius while the NoiseMinion
 * animation plays, and which disables itself as soon as that animation completes. Each INotice it
 * reaches, other than the deny notice, is sent toward the Walkable navmesh point nearest the
 * effect. activatedGuards counts these notices so that only the first one is flagged through
 * AddPosition's third argument. Prewarm or a plain enable resets the radius and timer, and
 * OnDisable resets the count and owner and returns the effect to EffectsPool. When FollowOwner is
 * set, the effect tracks the owner, raised by floorOffset.
 */
using UnityEngine;
using UnityEngine.AI;

public class NoiseMinionEffect : ObjectPoolItem, IPrewarmable, INoiseEffect 
{
    private Transform tf;
    private Transform owner;
    private new Renderer renderer;
    private Animator animator;
    private AnimatorStateInfo animatorStateInfo; 
    private SphereCollider sphereCollider;
    private bool followOwner;
    private int activatedGuards;
    public float colliderGrowTime;
    public float colliderMaxRadius;
    private float growTimeCnt;
    private INotice denyNotice;
    private INoiseOwner iNoiseOwner;

    public Vector3 floorOffset = new Vector3(0f, 0.2f, 0f);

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

        sphereCollider.radius = 0.0f;
    }

    void OnEnable()
    {
        // Reset on each enable so a pooled effect starts its trigger small.
        sphereCollider.radius = 0.0f;
        sphereCollider.enabled = true;
        animator.SetBool(AnimatorHash.Enabled, true);
        growTimeCnt = 0.0f;
    }

    void Update()
    {
        if (followOwner)
        {
            tf.position = owner.position + floorOffset;
        }

        if (animator.IsAnimationComplete(AnimatorHash.NoiseMinion))
        {
            enabled = false;
        }

        growTimeCnt += Time.deltaTime;
        sphereCollider.radius = Mathf.Clamp((growTimeCnt / colliderGrowTime) * colliderMaxRadius, 0.0f, colliderMaxRadius);
    }

    void OnDisable()
    {
        ColliderExtensions.SafeDisable(sphereCollider);

        activatedGuards = 0;
        owner = null;
        followOwner = false;

        // The animator is touched only when IsHealthy reports true, and the pool release below is
        // skipped when no EffectsPool singleton exists.
        if (animator.IsHealthy())
        {
            animator.SetBool(AnimatorHash.Enabled, false);
        }


        denyNotice = null;
        if (Singleton<EffectsPool>.Exists)
            Singleton<EffectsPool>.Instance.Release(this);


    }

    void OnTriggerEnter(Collider other)
    {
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

        if (denyNotice != null && other_trigger == denyNotice) 
            return;

        NavMeshHit hit;
        // The walk target is searched only on the Walkable area; with none in reach no guard is
        // sent.
        if (!NavMesh.SamplePosition(tf.position, out hit, 20.0f, 1 << NavMeshHash.Walkable))
            return;

        // The third argument is true only for the first notice of this activation: the first guard
        // reached gets true and the second gets false. The count rises even if AddPosition rejects
        // the point.
        other_trigger.AddPosition(owner, hit.position, activatedGuards == 0, null, null, true);

        activatedGuards++;
    }

    public void SetPosition(Vector3 position)
    {
        // Uses the same floorOffset as following, so a placed effect and a following effect sit at
        // the same height.
        tf.position = position + floorOffset;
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
        //사용안함
    }

}
