/*
 * Switches a guard on and off as a unit. OnEnable restores the agent, patrol, projector, aiming,
 * x-ray, collider and an animator layer. OnDisable runs a shutdown spread over several frames. It
 * clears events, stops the movement guard, disables the other behaviours twice, turns off the
 * agent, resets state and animator parameters, then waits for LineUp to finish before resetting
 * the head. isDisabling is set for that whole span so callers can tell the guard is still in
 * transition.
 */
using UnityEngine;
using System.Collections;

[SelectionBase]
public class ControlGuard : BaseBehaviour, IActivatable, IIdentificable, IEnablable, IMonoBehaviourStateChange
{
    [SerializeField]
    [ShowOnly]
    private int id;

    public KillType enemyType;

    private HeadUpDown headUpDown;
    private PatrolGuard patrolGuard;
    private DebugGuard debugGuard;
    private Animator animator;
    private NavMeshAgentGuard navMeshAgentGuard;
    private LineUp lineUp;
    private MeshProjector meshProjector;
    private Aimable aimable;
    private XRayControl xRayControl;
    private UnityEngine.AI.NavMeshAgent navMeshAgent;
    private Collider baseCollider;
    private bool isDebug;

    private IClearableEvents[] allClearableEvents;
    private MonoBehaviour[] allComponents;
    private IResetable[] allResetables;

    [ShowOnly]
    public bool isDisabling;

    public bool Enabled
    {
        // Reports true if this component or navMeshAgentGuard is enabled, so it can stay true
        // during the first frames of shutdown.
        get { return this.enabled || this.navMeshAgentGuard.enabled; }
        set { this.enabled = value; }
    }

    public bool IsDisabling
    {
        get { return this.isDisabling; }
    }

    public bool IsEnabling
    {
        // Enabling is done within OnEnable, so there is never an enabling phase to report.
        get { return false; }
    }

    public bool IsTransitioning
    {
        get { return this.isDisabling; }
    }

    public int ID
    {
        get { return this.id; }
        set { this.id = value; }
    }

    public KillType TypeOfEnemy
    {
        get { return this.enemyType; }
    }

    private void Awake()
    {
        this.headUpDown = GetComponent<HeadUpDown>();
        this.patrolGuard = GetComponent<PatrolGuard>();
        this.debugGuard = GetComponent<DebugGuard>();
        this.animator = GetComponentInChildren<Animator>();
        this.navMeshAgentGuard = GetComponent<NavMeshAgentGuard>();
        this.lineUp = GetComponent<LineUp>();
        this.meshProjector = GetComponentInChildren<MeshProjector>();
        this.aimable = GetComponent<Aimable>();
        this.navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        this.xRayControl = GetComponent<XRayControl>();
        this.allClearableEvents = GetComponents<IClearableEvents>();
        // Captured once, including this component; behaviours added later are not touched by the
        // shutdown loops.
        this.allComponents = GetComponents<MonoBehaviour>();
        this.allResetables = GetComponents<IResetable>();
        this.baseCollider = GetComponent<Collider>();
        // Remembered so shutdown can restore the debug component after the loops disable it.
        this.isDebug = debugGuard.enabled;

        this.headUpDown.ReturnToBaseInstant();
    }

    private void OnEnable()
    {
        this.navMeshAgent.enabled = true;
        this.patrolGuard.Enabled = true;
        MonoBehaviourExtensions.SafeState(this.meshProjector, true);
        this.headUpDown.ReturnToBaseInstant();
        this.aimable.enabled = true;
        this.xRayControl.enabled = true;
        this.animator.SetBool(AnimatorHash.EnabledLayer1, true);
        this.baseCollider.enabled = true;
    }

    private void OnDisable()
    {
        // StartCoroutine fails on an inactive GameObject, so when the whole object is deactivated
        // the shutdown is skipped and isDisabling stays false.
        if (gameObject.activeInHierarchy)
            StartCoroutine(DisableRoutine());
    }

    IEnumerator DisableRoutine()
    {
        isDisabling = true;

        // Collider goes off first so nothing hits the guard during the multi-frame shutdown.
        this.baseCollider.enabled = false;

        for (int i = 0; i < allClearableEvents.Length; i++)
        {
            allClearableEvents[i].ClearEvents();
        }

        // The movement guard is stopped through its property and given a frame before the other
        // behaviours go off.
        this.navMeshAgentGuard.Enabled = false;

        yield return null;

        for (int i = 0; i < allComponents.Length; i++)
        {
            // This component and navMeshAgentGuard are skipped; the latter is only ever switched
            // through its Enabled property.
            if(this != allComponents[i] && this.navMeshAgentGuard != allComponents[i])
                allComponents[i].enabled = false;
        }

        // After four frames the same pass runs again, turning off any behaviour re-enabled in
        // between.
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        for (int i = 0; i < allComponents.Length; i++)
        {
            if (this != allComponents[i] && this.navMeshAgentGuard != allComponents[i])
                allComponents[i].enabled = false;
        }

        this.navMeshAgentGuard.Enabled = false;

        yield return null;
        yield return null;

        // The agent is disabled only after the behaviours and two more frames have passed.
        this.navMeshAgent.enabled = false;

        yield return null;

        for (int i = 0; i < allResetables.Length; i++)
        {
            allResetables[i].Reset();
        }

        // Undoes the loops' disabling of the debug component, restoring its state from Awake.
        debugGuard.enabled = isDebug;

        this.animator.SetBool(AnimatorHash.Brake, false);
        this.animator.SetBool(AnimatorHash.TurnLeft, false);
        this.animator.SetBool(AnimatorHash.TurnRight, false);
        this.animator.SetBool(AnimatorHash.TurnAround, false);
        this.animator.SetBool(AnimatorHash.ShootLaser, false);
        this.animator.SetBool(AnimatorHash.EnabledLayer1, false);

        this.animator.ResetTrigger(AnimatorHash.Bounce);
        // Walk speed is reset to a fixed 0.15, not zero.
        this.animator.SetFloat(AnimatorHash.WalkSpeed, 0.15f);
        MonoBehaviourExtensions.SafeState(this.meshProjector, false);

        // ForceRest fires after every bool and the Bounce trigger are cleared.
        this.animator.SetTrigger(AnimatorHash.ForceRest);
        
        yield return null;

        // LineUp was disabled by the loops; the wait below lasts until it disables itself, and
        // isDisabling stays true until then.
        this.lineUp.enabled = true;

        while (this.lineUp.enabled)
        {
            yield return null;
        }

        this.headUpDown.ReturnToBaseInstant();

        isDisabling = false;

    }
}
