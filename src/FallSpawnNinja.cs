/*
 * Runs a small state machine in Update for a ninja that spawns by falling at the scene's
 * IndividualCheckpoint. OnEnable resets to state 0, finds the checkpoint and plays the fall sound.
 * State 0 holds the ninja at the spawn position until GetOut moves it to state 1. State 1 keeps
 * holding until the DarkFallMinion animation finishes on layer 0, then sets FallState to 1 and
 * moves on, and state 2 disables the component. With no checkpoint the component turns itself off
 * at once, and OnDisable's unfreeze, tutorial and gravity steps run only when a checkpoint was
 * found.
 */
using UnityEngine;

public class FallSpawnNinja : MonoBehaviour, IIndividualSpawnable, IEnablable
{
    private Transform tf;
    private Animator animator;
    private IIdentificable iIdentificable;
    /// <summary>
    /// 0 waits at the spawn point, 1 waits for the fall animation, 2 finishes.
    /// </summary>
    private int state;

    private IndividualCheckpoint individualCheckpoint;

    private IGravity iGravity;
    private INoise iNoise;
    private ITrail iTrail;

    public bool Enabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    void Awake()
    {
        tf = transform;
        animator = GetComponentInChildren<Animator>();
        iIdentificable = GetComponent<IIdentificable>();
        iGravity = GetComponent<IGravity>();
        iNoise = GetComponent<INoise>();
        iTrail = GetComponent<ITrail>();
    }

    void OnEnable()
    {
        state = 0;
        animator.SetInteger(AnimatorHash.FallState, 0);
        // Looked up again on every enable; with no checkpoint in the scene this stays null and
        // state 0 bails out.
        individualCheckpoint = FindObjectOfType<IndividualCheckpoint>();

        Singleton<WorldAudioManager>.Instance.PlayDarkFallNinja();
    }

    void Start()
    {

    }

    void Update()
    {
        switch(state)
        {
            case 0:
                
                if (individualCheckpoint == null)
                {
                    // FallState -1 is written only on the no-checkpoint path.
                    animator.SetInteger(AnimatorHash.FallState, -1);
                    enabled = false;
                }
                else
                {
                    tf.position = individualCheckpoint.spawnPosition.position;
                }
                
                break;

            case 1:

                tf.position = individualCheckpoint.spawnPosition.position;
                // The position keeps being forced during state 1, so the ninja stays put until the
                // animation completes.
                if (animator.IsAnimationComplete(AnimatorHash.DarkFallMinion, 0))
                {
                    animator.SetInteger(AnimatorHash.FallState, 1);
                    state++;
                }
                break;

            case 2:
                enabled = false;
                break;
        }


    }

    void OnDisable()
    {
        if(individualCheckpoint != null)
        {
            if (Singleton<TutorialBase>.ExistsNoSearch)
                Singleton<TutorialBase>.Instance.enabled = true;

            if (Singleton<FreezeManager>.Exists)
                Singleton<FreezeManager>.Instance.UnfreezeAll();

            if (iGravity != null)
                iGravity.LevelOut();

            if (animator.IsHealthy())
            {
                animator.SetInteger(AnimatorHash.FallState, 1);
            }
        }
    }

    public void GetOut()
    {
        // Takes effect on the next Update while the component is enabled; from state 2 it would
        // send the machine back to waiting for the animation.
        state = 1;
    }
}
