/*
 * Drives a ninja out of a vat at an individual checkpoint. OnEnable resets the vat parameter and
 * looks up the checkpoint, and state 0 holds the object at its spawn position. GetOut sets state
 * 1, starts the get-out animation and freezes everything. Update keeps holding position until the
 * break animation completes, marks the animator complete and disables the component on the next
 * frame. Without a checkpoint, either state cancels the animation and turns the component off.
 */
using UnityEngine;

public class VatNinja : MonoBehaviour, IIndividualSpawnable, IEnablable {
	
	#region Component references
	
	Transform tf;
	
	#endregion

    private Animator animator;
    private IIdentificable iIdentificable;
    /// <summary>
    /// 0 waits for GetOut, 1 waits for the break animation, 2 disables.
    /// </summary>
    private int state;
    private IndividualCheckpoint individualCheckpoint;
    private IGravity iGravity;

    #region IEnablable implementation
	
	public bool Enabled
    {
        get
        {
            return enabled;
        }
        set
        {
            enabled = value;
        }
    }
	
	#endregion
	
	#region Main methods
	
	private void Awake()
	{
		tf = transform;
	    animator = GetComponentInChildren<Animator>();
        iIdentificable = GetComponent<IIdentificable>();
        iGravity = GetComponent<IGravity>();
    }

    private void OnEnable()
    {
	    state = 0;
	    animator.SetInteger(AnimatorHash.VatState, AnimatorHash.VatStateDefault);
		// Looked up again on every enable; a null result cancels on the first Update.
		individualCheckpoint = FindObjectOfType<IndividualCheckpoint>();
    }

    private void Start()
    {

    }

    private void Update()
    {
        switch (state)
        {
            case 0:
                if (individualCheckpoint == null)
                {
                    animator.SetInteger(AnimatorHash.VatState, AnimatorHash.VatStateCancelled);
                    enabled = false;
                }
                else
                {
                    tf.position = individualCheckpoint.spawnPosition.position;
                }
                break;
            case 1:
                {
                    if (individualCheckpoint == null)
                    {
                        animator.SetInteger(AnimatorHash.VatState, AnimatorHash.VatStateCancelled);
                        enabled = false;
                    }
                    else
                    {
                        tf.position = individualCheckpoint.spawnPosition.position;
                        if (animator.IsAnimationComplete(AnimatorHash.VatBreakMinion))
                        {
                            // Disabling is left to state 2 on the next frame.
                            animator.SetInteger(AnimatorHash.VatState, AnimatorHash.VatStateAnimationComplete);
                            state++;
                        }
                    }
                    break;
                }
            case 2:
                {
                    enabled = false;
                    break;
                }
        }
    }

	private void OnDisable()
	{
	    // Runs once a checkpoint was found or GetOut() froze everything, so only a spawn cancelled
	    // before GetOut() never unfreezes or hands control back. This also undoes the FreezeAll in
	    // GetOut().
	    if (individualCheckpoint != null || state > 0)
	    {
            if (DragManager.Exists)
            {
                DragManager.Instance.ShowHeadAndEnableFirstContainer(iIdentificable.ID);
            }
            if (TutorialBase.ExistsNoSearch)
            {
                Singleton<TutorialBase>.Instance.enabled = true;
            }
            if (FreezeManager.Exists)
            {
                FreezeManager.Instance.UnfreezeAll();
            }
            if (iGravity != null)
            {
                iGravity.LevelOut();
            }
        }            
	}
	
	#endregion
	#region IIndividualSpawnable implementation
	
	/// <summary>
	/// Freezes everything until the climb-out finishes or is cancelled; OnDisable unfreezes.
	/// </summary>
	public void GetOut()
    {
        state = 1;
        animator.SetInteger(AnimatorHash.VatState, AnimatorHash.VatStateGetOut);
        FreezeManager.Instance.FreezeAll();
    }
	
	#endregion
}
