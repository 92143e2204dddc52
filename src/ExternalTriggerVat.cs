/*
 * Toggles its own enabled state as the leader, or any collider, enters and leaves the trigger.
 * Becoming enabled moves the master camera to the scene's IndividualCheckpoint unless that
 * checkpoint is already activated. Becoming disabled can switch off the collider for one-shot use.
 */
using UnityEngine;

public class ExternalTriggerVat : MonoBehaviour
{
	private Collider baseCollider;
	private IndividualCheckpoint individualCheckpoint;

	public bool interactOnLeaderOnly;

	public bool enableOnlyOnce;

	private void Awake()
	{
		baseCollider = GetComponent<Collider>();
		individualCheckpoint = GameObject.FindObjectOfType<IndividualCheckpoint>();
	}

	/// <summary>
	/// Unity also calls this when the component starts enabled, so the camera move can happen on
	/// load as well as on entry.
	/// </summary>
	private void OnEnable()
	{
		if (!individualCheckpoint.IsActivated)
        {
            Singleton<MasterCamera>.Instance.MoveToPosition(individualCheckpoint.Tf.position, individualCheckpoint.moveCameraSettings);
        }
	}

    private void OnDisable()
    {
	    if (enableOnlyOnce)
        {
            baseCollider.enabled = false;
        }
    }

    private void OnTriggerEnter(Collider other)
	{
		if (interactOnLeaderOnly) 
		{
			IIdentificable iSwitchNinja = other.GetComponent<IIdentificable>();
			if (iSwitchNinja != null) 
			{
				if (Singleton<MinionManager>.Instance.AmICurrent(iSwitchNinja.ID)) 
					enabled = true;
			}
		}
		else
			enabled = true;
	}

	private void OnTriggerExit(Collider other)
	{
		if (interactOnLeaderOnly) 
		{
			IIdentificable iSwitchNinja = other.GetComponent<IIdentificable>();
			if (iSwitchNinja != null) 
			{
				if (Singleton<MinionManager>.Instance.AmICurrent(iSwitchNinja.ID)) 
				enabled = false;
			}
		}
		else
			enabled = false;	
	}
}
