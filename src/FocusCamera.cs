/*
 * Camera focus trigger. When a matching collider enters, the component enables itself, and
 * OnEnable freezes controls, blocks pinch zoom, plays its effects and starts Routine. Routine
 * waits, moves the master camera to the focus object with focusSettings and waits for arrival. It
 * then retracts to the current minion, stays, or ends, and finally disables the component.
 * OnDisable stops the routine, unfreezes, reattaches the camera and restores pinch zoom, unless
 * discard asks it to skip that work once.
 */
using UnityEngine;
using System.Collections;

public class FocusCamera : MonoBehaviour
{
	AudioSource audioSource;
	Collider baseCollider;
	IGetBounds iGetBounds;
	public Collider proximityCollider;

	[Header("Focus state properties")]

	[Tooltip("Additional scripts that will be enabled when this fires")]
	public MonoBehaviour[] additionalScripts;

	[Tooltip("The object camera will focus on")]
	public Transform focusObject;

	[Tooltip("Time before it starts moving camera")]
	public float initialDelay;

	[Tooltip("Time it waits at target")]
	public float timeAtTarget;

	public bool interactOnLeaderOnly; //if this trigger only works with the leader or with everyone
	public bool disableSnow;
	public bool waitEvenThoughStayForever;
	public bool correctForScreenSize;

	public MoveCameraSettings focusSettings;

	[Header("OnReached focus")]
	public bool setBounds;
	public bool unFreezeOnFocus;

	[Header("Retract state properties")]

	[Tooltip("If disabled, the camera will stay at the target position")]
	public bool enableRetraction;

	[Tooltip("If enabled, the camera will never move")]
	public bool stayForever;

	public RetractCameraSettings retractSettings;

	[Header("General settings")]

	public bool playSound;
	public bool enableOnlyOnce;
	public bool disableThisGameObject;
		
	/// <summary>
	/// Indicates that the component was only active for a second and had to be reactivated
	/// </summary>
	bool discard;
	/// <summary>
	/// The screen-size correction writes back into focusSettings, so this flag keeps repeated
	/// OnEnable calls from applying it again and compounding the change.
	/// </summary>
	bool hasCorrectedForScreenSize;

	#region Variables indicating what to do when activated and deactivated

	[Header("OnEnable")]

	public bool freezeControlsOnEnable = true;

	[Header("OnDisable")]
	public bool unFreezeNinja = true;
	public bool attachCamera = true;
	public bool enablePinchZoom = true;

	#endregion

	void Awake ()
	{
		baseCollider = GetComponent<Collider>();
		audioSource = GetComponent<AudioSource>();
		iGetBounds = GetComponent<IGetBounds>();
	}

	void OnEnable ()
	{
		if(!hasCorrectedForScreenSize && correctForScreenSize)
		{
			focusSettings.Distance = Singleton<GlobalSettings>.Instance.GetCorrectedHeightDistance(focusSettings.Distance);
			focusSettings.Height = Singleton<GlobalSettings>.Instance.GetCorrectedHeightDistance(focusSettings.Height);
			hasCorrectedForScreenSize = true;
		}

		if(freezeControlsOnEnable)
		{ 
			Singleton<FreezeManager>.Instance.FreezeAll();

		}

		Singleton<PinchZoom>.Instance.CanPinchZoom = false;

		if(playSound && audioSource != null)
			audioSource.Play();

		if(enableOnlyOnce && baseCollider != null)
			baseCollider.enabled = false;

		if(disableSnow)
			Singleton<Snow>.Instance.FadeOut();

		EnableScripts();
		StartCoroutine(Routine());
	}

	void OnDisable ()
	{
		// In Unity, disabling a MonoBehaviour does not stop its coroutines, so Routine is stopped
		// here by hand.
		StopAllCoroutines();

		// A discarded run skips every restore step below, unless enableOnlyOnce is set.
		if(discard && !enableOnlyOnce)
		{
			discard = false;
			return;
		}

		// Each singleton is checked with ExistsNoSearch before use, since OnDisable also runs when
		// the object is destroyed, as on scene unload.
		if(Singleton<FreezeManager>.ExistsNoSearch && unFreezeNinja && Singleton<GameplayManager>.ExistsNoSearch && Singleton<GameplayManager>.Instance.IsPlaying)
		{
			Singleton<FreezeManager>.Instance.UnfreezeAll();
		}

		if(Singleton<MasterCamera>.ExistsNoSearch && attachCamera)
		{
			Singleton<MasterCamera>.Instance.FollowNinja();
		}

		if(Singleton<PinchZoom>.ExistsNoSearch && enablePinchZoom)
		{
			Singleton<PinchZoom>.Instance.CanPinchZoom = true;
		}

		if(disableThisGameObject && gameObject != null)
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Setting enabled to true while it is already true does not call OnEnable again, so a second
	/// entry during a running focus does not restart it.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{	
		if(Singleton<FinalLevelSequence>.ExistsNoSearch && Singleton<FinalLevelSequence>.Instance.enabled) return;

		if(interactOnLeaderOnly)
		{
			IIdentificable id = other.GetComponent<IIdentificable>();

			if(id != null)
				if(Singleton<MinionManager>.Instance.AmICurrent(id.ID))
					enabled = true;
		}
		else
		{
			enabled = true;
		}
	}

	IEnumerator Routine ()
	{
		yield return Yielders.GetRealTime(initialDelay);
		float baseOrthographicSize = Singleton<MainCamera>.Instance.Size;
		Vector3 target = focusObject.position;
		target.y = 0;

        // A Distance below 1 is treated as unset settings: the move is skipped and only an error
        // is logged.
        if (focusSettings.Distance >= 1)
            Singleton<MasterCamera>.Instance.MoveToPosition(target, focusSettings, transform);
        else
            Debug.LogError("ERROR MOTHERFUCKER, INITALIZE FOCUSSETTINGS");

		// Waits until the camera reports arrival or MasterCamera stops reporting this transform as
		// its current mover. If gameplay stops meanwhile, the run is discarded so OnDisable leaves
		// the state alone.
		while (!Singleton<MasterCamera>.Instance.IsCameraAtPosition && Singleton<MasterCamera>.Instance.AmICurrentlyMoving(transform))
		{
			if(!Singleton<GameplayManager>.Instance.IsPlaying)
			{
				discard = true;
				enabled = false;
				yield break;
			}

			yield return null;
		}

		if(setBounds && iGetBounds != null)
		{
			Singleton<LimitPositionCamera>.Instance.OverrideBounds(iGetBounds.GetBounds());
		}

		if(unFreezeOnFocus)
			Singleton<FreezeManager>.Instance.UnfreezeAll();

		if(enableRetraction)
		{
			yield return Yielders.GetRealTime(timeAtTarget);

			if(!Singleton<GameplayManager>.Instance.IsPlaying)
			{
				discard = true;
				enabled = false;
				yield break;
			}

            // Before retracting, the level's player settings are copied into retractSettings for
            // the active projection, and the camera moves back to the current minion with the
            // retract timing.
            if (retractSettings.Size >= 1)
            {
                retractSettings.CopyPropertiesFrom(Singleton<LevelSettings>.Instance.playerSettings);

                Singleton<MasterCamera>.Instance.MoveToPosition(Singleton<MinionManager>.Instance.currentMinion.transform, retractSettings, transform);
            }
            else
                Debug.LogError("ERROR MOTHERFUCKER, INITALIZE FOCUSSETTINGS");

			while (!Singleton<MasterCamera>.Instance.IsCameraAtPosition && Singleton<MasterCamera>.Instance.AmICurrentlyMoving(transform))
			{
				if(Singleton<GameplayManager>.ExistsNoSearch && !Singleton<GameplayManager>.Instance.IsPlaying)
				{
					discard = true;
					enabled = false;
					yield break;
				}

				yield return null;
			}

			enabled = false;
		}
		else if(!stayForever)
		{
			if(Singleton<MasterCamera>.Exists)
				Singleton<MasterCamera>.Instance.FollowNinja();

			float vel = 0;

			while(true)
			{
				Debug.LogError("NO NO NO");

				float size = baseOrthographicSize;
				
				if(Mathm.Approx(size,baseOrthographicSize,0.1f))
				{
					break;
				}
				
				yield return null;
			}

			enabled = false;
		}
		else
		{
			// With stayForever the camera is left at the focus point; the optional wait only
			// delays disabling.
			if(waitEvenThoughStayForever)
				yield return Yielders.GetRealTime(timeAtTarget);

			enabled = false;
		}
	}

	void EnableScripts ()
	{
		for (int i = 0; i < additionalScripts.Length; i++)
		{
			if(additionalScripts[i] != null)
				additionalScripts[i].enabled = true;
		}
	}

	[ContextMenu("Align camera")]
	void AlignCamera ()
	{
		Singleton<LevelSettings>.Instance.MoveCameraInstant(focusObject.position,focusSettings);
	}

	/// <summary>
	/// Ends an active focus; with enableOnlyOnce off, OnDisable then skips its restore steps.
	/// </summary>
	public void Dismiss ()
	{
		if(enabled)
		{
			discard = true;
			enabled = false;
		}
	}

	/// <summary>
	/// Uses the collider's world-space axis-aligned bounds, so for a rotated collider the tested
	/// box can be larger than the collider itself. With no proximity collider, nothing is
	/// contained.
	/// </summary>
	public bool Contains (Vector3 position)
	{
		if(proximityCollider != null)
			return proximityCollider.bounds.Contains(position);
		return false;
	}
}
