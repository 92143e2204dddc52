/*
 * When enabled, drives the ninja to its end-level slot from EndLevel. It clears the rank, turns
 * off following and detection, and navigates with NavGridAgent until within distanceToDisableAgent
 * on the XZ plane. It then steers directly by velocity until within distanceToAchievePosition,
 * turns to the slot's forward, and raises IsPositionAchived. After that it pins the ninja to the
 * slot every frame until disabled. OnDisable stops the routine and rolls back the agent, rotation,
 * analyzer, gravity and animator flags.
 */
using Pathfinding;
using System.Collections;
using UnityEngine;

public class EndLevelNinja : MonoBehaviour, IPositionAchived, IParticleSystem
{
    private Transform tf;
    private LogicMinion logicMinion;
    private FollowerMinion2 followerMinion2;
    private NavGridAgent navGridAgent;
    private Rotate rotate;
    private MovementAnalyzer movementAnalyzer;
    private GravityMinion gravityMinion;
    private DetectionMinion detectionMinion;
    private Animator animator;

    [Range(0, 1)]
    public float distanceToDisableAgent = 1;
    [Range(0, 1)]
    public float distanceToAchievePosition = 0.1f;
    private bool isPositionAchieved;

    public ParticleSystem parSystem;
    public bool IsPositionAchived
    {
        get { return isPositionAchieved; }
    }

    public RotationPropertiesNinja rotationProperties;

    void Awake()
    {
        tf = transform;

        logicMinion = GetComponent<LogicMinion>();
        followerMinion2 = GetComponent<FollowerMinion2>();
        navGridAgent = GetComponent<NavGridAgent>();
        rotate = GetComponent<Rotate>();
        movementAnalyzer = GetComponent<MovementAnalyzer>();
        gravityMinion = GetComponent<GravityMinion>();
        detectionMinion = GetComponent<DetectionMinion>();
        animator = GetComponentInChildren<Animator>();
    }

    void OnEnable()
    {
        StartCoroutine(EndLevelRoutine());
        detectionMinion.enabled = false;      
        Singleton<MinionManager>.Instance.HidePickupMarkers();
    }

    void OnDisable()
    {
        // Stopping coroutines is the only way the endless pinning loop at the end of
        // EndLevelRoutine ends.
        StopAllCoroutines();
        DisableParticleSystem();
        gravityMinion.SafeEnable();    
        isPositionAchieved = false;

        if (animator.IsHealthy())
            animator.SetBool(AnimatorHash.FlyBody, false);

        if (rotate)
            rotate.enabled = false;

        if (navGridAgent)
            navGridAgent.Disable();

        if (movementAnalyzer)
            movementAnalyzer.enabled = false;
    }

    private IEnumerator EndLevelRoutine()
    {
        logicMinion.SetRank(GroupRank.Unassigned);

        Transform ninjaPosition = Singleton<EndLevel>.Instance.GetNinjaPosition(logicMinion.ID);
        followerMinion2.Disable();
        navGridAgent.Enable();
        navGridAgent.ApplyInstantAcceleration();

        Vector3 lookDirection = Vector3.zero;
        rotate.enabled = true;
        // The destination is set one end-of-frame after the agent is enabled, with the instant
        // acceleration applied again.
        yield return Yielders.EndOfFrame;
        navGridAgent.ApplyInstantAcceleration();
        navGridAgent.SetDestination(new Target(ninjaPosition),10, false);
        movementAnalyzer.Enable();

        while (tf.position.DistanceXZ(ninjaPosition.position) > distanceToDisableAgent)
        {
            yield return null;
        }

        while (tf.position.DistanceXZ(ninjaPosition.position) > distanceToAchievePosition)
        {
            float speed = 0;
            // Speed is the 3D distance times 60, clamped to 0–9: 0.1 units away gives 6, while 0.5
            // gives 30, clamped to 9. The ninja only slows down within the last 0.15 units.
            speed = Vector3.Distance(ninjaPosition.position, tf.position) * 60;
            speed = Mathf.Clamp(speed, 0, 9);
            navGridAgent.SetVelocity((ninjaPosition.position - tf.position).normalized, speed);
            navGridAgent.ApplyInstantAcceleration();

            lookDirection = ninjaPosition.position - tf.position;
            lookDirection.y = 0;
            yield return null;
        }        
        
        navGridAgent.Disable();
        rotate.ApplyRotation(ninjaPosition.forward);
        rotate.enabled = true;
        // Two frames pass before the analyzer is disabled and two more before the position counts
        // as achieved.
        yield return null;
        yield return null;
        movementAnalyzer.Disable();

        yield return null;
        yield return null;

        isPositionAchieved = true;

        animator.SetBool(AnimatorHash.FlyBody, true);

        while (true)
        {
            // At 500 units per unscaled second, MoveTowards effectively snaps the ninja onto the
            // slot each frame.
            tf.position = Vector3.MoveTowards(tf.position, ninjaPosition.position, 500 * Time.unscaledDeltaTime);
            yield return null;
        }
    }

    public void EnableParticleSystem()
    {
        // Despite the method names, these only toggle the FlyHead animator bool.
        animator.SetBool(AnimatorHash.FlyHead, true);
    }

    public void DisableParticleSystem()
    {
        if (animator.isInitialized)
            animator.SetBool(AnimatorHash.FlyHead, false);
    }
}
