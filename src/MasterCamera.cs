using UnityEngine;

/*MasterCamera is always present on every level, and will cache any other component of type camera*/
public class MasterCamera : Singleton<MasterCamera>
{
	/// <summary>
	/// When true, each move request is written to the Unity console, which helps trace which camera
	/// mode took over.
	/// </summary>
	public bool isDebugable = false;

	private SmoothFollow smoothFollow = null;
	private MoveWithDirection moveWithDirection = null;
	private MoveToPosition moveToPosition = null;

	private Animation legacyAnimation = null;
	private Transform tf = null;

	private ZoomIn zoomIn = null;
	private MoveToNinja moveToNinja = null;

	public AnimationClip basicShake = null;
	public AnimationClip idleShake = null;
	public AnimationClip loopBigShake = null;
	public AnimationClip loopSmallShake = null;

	public RetractCameraSettings moveToMurderedSettings = null;
	public RetractCameraSettings moveToStartSettings = null;
	public RetractCameraSettings moveToStartAfterDeath = null;

	//Add the camera default clear flag settings. False by default so the flags can be set per-level
	public bool automaticClearFlags = false;

	//This is the GameObject to disable/enable when wind starts/stops in levels
	public GameObject wind = null;

	/// <summary>
	/// This reads the same flag as IsCameraAtPosition. It only means the murdered spot was reached
	/// if the last MoveToPosition call was MoveToMurderedPosition.
	/// </summary>
	public bool IsCameraAtMurderedPosition { get { return moveToPosition.IsPositionReached; } }
	public bool IsCameraAtNinjaPosition { get { return smoothFollow.IsPositionReached; } }
	public bool IsCameraAtPosition { get { return moveToPosition.IsPositionReached; } }
	public bool IsCameraFollowingNinja { get { return smoothFollow.enabled; } }
	/// <summary>
	/// A non-null target transform means a Transform overload of MoveToPosition started the move,
	/// as MoveToNinja does. Moves to a fixed Vector3 do not count here.
	/// </summary>
	public bool IsCameraMovingToNinja {get{return moveToPosition.enabled && moveToPosition.targetTransform != null;}}

	void Awake()
	{
		// Registers this instance before the components are cached, so other objects can reach
		// MasterCamera.Instance during their own Start.
		Singleton<MasterCamera>.CacheSingleton(this);

		//Cache all camera components
		smoothFollow = GetComponent<SmoothFollow>();
		moveWithDirection = GetComponent<MoveWithDirection>();
		moveToPosition = GetComponent<MoveToPosition>();

		// GetComponentInParent also searches this object itself, so the shake Animation may sit
		// here or on any ancestor.
		legacyAnimation = GetComponentInParent<Animation>();

		zoomIn = GetComponent<ZoomIn>();
		moveToNinja = GetComponent<MoveToNinja>();

		//Cache the transform
		tf = transform; 
	}

	//This can't be done in Awake, as LevelSettings is likely not initialized at that point
	void Start()
	{
		//Only try to set the clear flags if it should
		if(automaticClearFlags)
		{
			//Skylines clear flags are different
			if(Singleton<Skyline>.Exists)
			{
				MainCamera.Instance.Cam.clearFlags = CameraClearFlags.Depth;
			}
			else
			{
				MainCamera.Instance.Cam.clearFlags = CameraClearFlags.SolidColor;
			}
		}

		//If the level settings are defined, populate these datas to match
		if(LevelSettings.ExistsNoSearch)
		{
			//Copy everything as needed
			moveToStartSettings.CopyPropertiesFrom(LevelSettings.Instance.originalSettings);
			// All three presets start from the level's original settings.
			moveToStartAfterDeath.CopyPropertiesFrom(LevelSettings.Instance.originalSettings);
			moveToMurderedSettings.CopyPropertiesFrom(LevelSettings.Instance.originalSettings);

			//DEFINITELY copy everything if we're using a global setting
			if(GlobalSettings.Instance.useGlobalCameraSettings)
			{
				// This runs after the level copy, so when global settings are on, their values
				// overwrite the level values.
				moveToStartSettings.CopyPropertiesFrom(GlobalSettings.Instance);
				moveToStartAfterDeath.CopyPropertiesFrom(GlobalSettings.Instance);
				moveToMurderedSettings.CopyPropertiesFrom(GlobalSettings.Instance);
			}
		}
	}

	/// <summary>
	/// Falls back to the world origin when there is no current minion, so the follow target never
	/// becomes null.
	/// </summary>
	Vector3 GetNinjaPosition()
	{
		if(MinionManager.Instance.CurrentMinionTransform != null)
		{
			return MinionManager.Instance.CurrentMinionTransform.position;
		}
		
		return Vector3.zero;
	}

	//These basically lock the camera in place exactly at the specified position
	void MoveCameraInstant(Vector3 targetPosition, ICameraFullProperties iCameraFullProperties)
	{	
		// Places the camera at a fixed offset from the target and aims it at the target. There is
		// no easing.
		Vector3 newPosition;
		Vector3 direction = Vector3.forward;                       
		// Turns forward around the Y axis by the configured angle. For example, Angle 90 gives
		// direction (1,0,0). With Distance 10 and target x 5, the camera lands at x 15.
		direction = Quaternion.AngleAxis(iCameraFullProperties.Angle, Vector3.up) * direction;   
		
		newPosition.x = targetPosition.x + (direction.x * iCameraFullProperties.Distance);
		// Height is an absolute world Y, not an offset from the target. The target's own y only
		// affects where the camera looks.
		newPosition.y = 1.0f * iCameraFullProperties.Height;
		newPosition.z = targetPosition.z + (direction.z * iCameraFullProperties.Distance);
		
		tf.position = newPosition;
		tf.rotation = Quaternion.LookRotation(targetPosition - tf.position);
	}

	/// <summary>
	/// Lets the later follow mode resume with the same distance and height as the instant
	/// placement, so the view does not jump.
	/// </summary>
	void CopyPropertiesToSmoothFollow(ICameraFullProperties iCameraFullProperties)
	{
		SmoothFollow.Instance.Distance = iCameraFullProperties.Distance;
		SmoothFollow.Instance.Height = iCameraFullProperties.Height;
	}
	
	public void EnableCamera()
	{
		MainCamera.Instance.Cam.enabled = true;
	}
	
	public void DisableCamera()
	{
		MainCamera.Instance.Cam.enabled = false;
	}

	//The first time we show the level, use the start position											 									  
	public void MoveToStart()
	{
		if(isDebugable)
		{
			Debug.Log("Move camera to start");
		}

		//Disable the focus on the ninja
		moveToNinja.enabled = false;

		//Only copy the size for orthographic
		if(MainCamera.Instance.Cam.orthographic)
		{
			// An orthographic view only needs the size. Distance and height keep their Start
			// values.
			moveToStartSettings.CopyPropertiesFrom((ICameraSizeGet)LevelSettings.Instance.playerSettings);
		}
		else
		{
			moveToStartSettings.CopyPropertiesFrom(LevelSettings.Instance.playerSettings);
		}
		
		// A focus zone that contains the checkpoint takes priority over the usual bounded move.
		FocusCamera checkedBounds = FocusCameraManager.Instance.CheckBoundsForNinja(CheckpointManager.Instance.GetTransform());
		if(checkedBounds != null)														
		{	
			//Position heights don't change for start level												
			moveToStartSettings.CopyPropertiesFrom((ICameraTranslation)checkedBounds.focusSettings);
			MasterCamera.Instance.MoveToPosition(checkedBounds.focusObject.position, moveToStartSettings);
		}																	
		else																
		{		
			LimitPositionCamera.Instance.AnalyzeAndSetForPartialBounds(CheckpointManager.Instance.GetTransform().position);
			MoveToPosition(CheckpointManager.Instance.GetTransform().position, moveToStartSettings);
		}											
	}
		
	//Going back to start after the ninja dies														
	public void MoveToStartAfterDeath()
	{
		if(isDebugable)
		{
			Debug.Log("Move camera to start after death");
		}
		
		moveToNinja.enabled = false;
		
		//Only copy the size for orthographic
		if(MainCamera.Instance.Cam.orthographic)
		{
			moveToStartAfterDeath.CopyPropertiesFrom((ICameraSizeGet)LevelSettings.Instance.playerSettings);
		}
		else
		{
			//Angle field is not available for global settings, always get it from the level settings
			LevelSettings.Instance.playerSettings.CopyPropertiesFrom((ICameraAngle)CheckpointManager.Instance.GetCheckpoint());
			moveToStartAfterDeath.CopyPropertiesFrom((ICameraHeightDistance)LevelSettings.Instance.playerSettings);
		}
		
		if(isDebugable)
		{
			Debug.Log(moveToStartAfterDeath.ToString());
			Debug.Log(CheckpointManager.Instance.GetTransform().position);
		}
		
		FocusCamera checkedBounds = FocusCameraManager.Instance.CheckBoundsForNinja(CheckpointManager.Instance.GetTransform());
		if(checkedBounds != null)														
		{		
			moveToStartAfterDeath.CopyPropertiesFrom((ICameraTranslation)checkedBounds.focusSettings);
			MasterCamera.Instance.MoveToPosition(checkedBounds.focusObject.position, moveToStartAfterDeath);
		}																	
		else																
		{				
			LimitPositionCamera.Instance.AnalyzeAndSetForPartialBounds(CheckpointManager.Instance.GetTransform().position);
			
			// Unlike MoveToStart, this clamps the destination with GetLimitedDestination.
			MoveToPosition(LimitPositionCamera.Instance.GetLimitedDestination(CheckpointManager.Instance.GetTransform().position), moveToStartAfterDeath);
		}											
	}															
																
	public void MoveToEnd()
	{
		if(isDebugable)
		{
			Debug.Log("Move camera to end");
		}
		moveToNinja.enabled = false;
									//Using the end level instead of focus on end level
		MoveToPosition(LimitPositionCamera.Instance.GetLimitedDestination(EndLevel.Instance.Tf.position), LevelSettings.Instance.showGoalSettings);
 	}
	
	public void MoveToMurderedPosition()
	{
		if(isDebugable)
		{
			Debug.Log("Move camera to murdered position");
		}
		
		moveToNinja.enabled = false;
		
		//Only copy the size for orthographic
		if(MainCamera.Instance.Cam.orthographic)
		{
			moveToMurderedSettings.CopyPropertiesFrom((ICameraSizeGet)LevelSettings.Instance.playerSettings);
		}
		else
		{
			moveToMurderedSettings.CopyPropertiesFrom((ICameraHeightDistance)LevelSettings.Instance.playerSettings);
		}
		
		// The partial bounds must be analysed before GetLimitedDestination so the clamp uses
		// bounds for this point.
		LimitPositionCamera.Instance.AnalyzeAndSetForPartialBounds(MinionManager.Instance.MurderedMinionPosition);
										//Limiting destination might be needed
		MoveToPosition(LimitPositionCamera.Instance.GetLimitedDestination(MinionManager.Instance.MurderedMinionPosition), moveToMurderedSettings);
	}	                       
	
	public void StopFollowNinja()
	{
		smoothFollow.enabled = false;
	}
										
	//Smoothfollow is the camera mode 1 says: move along the coordinate in the Update function
	public void FollowNinja()
	{
		if(isDebugable)
		{
			Debug.Log("Follow ninja");
		}
		
		// Turns off every other mode so that only smoothFollow drives the transform.
		moveToPosition.enabled = false;
		moveWithDirection.enabled = false;
		moveToNinja.enabled = false;
		
		//Will always follow the ninja
		smoothFollow.Follow(GetNinjaPosition);
	}

	public void FollowObject(GetTargetPositionDelegate GetTargetPositionCallback)
	{
		moveToPosition.enabled = false;
		moveWithDirection.enabled = false;
		
		//Will always follow an object
		smoothFollow.Follow(GetTargetPositionCallback);
	}
	
	//Moves camera to focus beginning or end and uses levelworldGoal or levelworldBegin settings
	public void MoveToCenterLevelComplete()
	{
		if(isDebugable)
		{
			Debug.Log("Move to focus end level");
		}
		Vector3 destination;

		if(MainCamera.Instance.Cam.orthographic)
		{
			destination = LimitPositionCamera.Instance.GetLimitedDestination(FocusEndLevel.Instance.transform.position);
		}
		else
		{
			destination = LimitPositionCamera.Instance.GetLimitedDestination(FocusEndLevelPerspective.Instance.transform.position);
		}
		
		MoveToPosition(destination, LevelSettings.Instance.showLevelSettingsFinished);
	}
	
	public void ReleaseCamera()
	{
		smoothFollow.enabled = false;
		moveWithDirection.enabled = true;
	}
	
	public void DisableAllMovement()
	{
		moveToNinja.enabled = false;
		smoothFollow.enabled = false;
		moveToPosition.enabled = false;
	}

	//Search for the position of the ninja, and move in a straight line to it
	public void MoveToNinja()
	{
		// Clears any active focus zone, so the glide toward the ninja is not held by focus bounds.
		FocusCameraManager.Instance.DismissAll();
		//Use the focus
		moveToNinja.enabled = true;
		moveWithDirection.enabled = false;
		smoothFollow.enabled = false;
	}
	
	public void MoveToPosition(Vector3 requestedPosition, CameraSettings settings)
	{
		// Disabling moveToPosition before Initialize and enabling it after means its OnEnable runs
		// again on every new request, even while a move is already running.
		moveToNinja.enabled = false;		
		moveToPosition.enabled = false;
		moveWithDirection.enabled = false;
		smoothFollow.enabled = false;
		
		moveToPosition.Initialize(requestedPosition, settings);
		moveToPosition.enabled = true;
	}

	//Move to a position, but this one defines who started to move the camera
	public void MoveToPosition(Vector3 requestedPosition, CameraSettings settings, Transform owner)
	{
		moveToNinja.enabled = false;		
		moveToPosition.enabled = false;
		moveWithDirection.enabled = false;
		smoothFollow.enabled = false;
		
		moveToPosition.Initialize(requestedPosition, settings, owner);
		moveToPosition.enabled = true;
	}
	
	/// <summary>
	/// Unlike the Vector3 overloads, this one leaves moveToNinja enabled. MoveToNinja.OnEnable
	/// calls this overload, and disabling moveToNinja here would stop it from switching to follow
	/// mode on arrival.
	/// </summary>
	public void MoveToPosition(Transform requestedTransform, CameraSettings settings)
	{
		moveToPosition.enabled = false;	
		moveWithDirection.enabled = false;
		smoothFollow.enabled = false;

		moveToPosition.Initialize(requestedTransform, settings);
		moveToPosition.enabled = true;
	}

	//Move to a position, but this one defines who started to move the camera
	public void MoveToPosition(Transform requestedTransform, CameraSettings settings, Transform owner)
	{
		moveToPosition.enabled = false;	
		moveWithDirection.enabled = false;
		smoothFollow.enabled = false;
		
		moveToPosition.Initialize(requestedTransform, settings, owner);
		moveToPosition.enabled = true;
	}

	public void MoveCameraWithKeyboard(Vector3 direction)
	{
		//Use direction (and keyboard) to move camera
		moveWithDirection.SetDirection(direction);
	}
	
	public void SetZoomInState(bool enabled, ZoomAction zoomAction, Transform targetToLookAt)
	{
		if(!enabled)
		{
			zoomIn.enabled = false;
		}
		else
		{
			// ZoomIn.Enable is used here rather than only setting enabled, so the action and the
			// look-at target are passed in with it.
			zoomIn.Enable(zoomAction, targetToLookAt);
		}
	}
	
	public void Shake()
	{
		// The clip is played by name, so the clip must be added to the legacy Animation component.
		legacyAnimation.Play(basicShake.name);
	}
	
	public void ShakeLoop(bool bigShake)
	{
		if(bigShake)
		{
			legacyAnimation.Play(loopBigShake.name);
		}
		else
		{
			legacyAnimation.Play(loopSmallShake.name);
		}
	}
	
	public void StopShake()
	{
		// The idle clip stops a looping shake by replacing it.
		legacyAnimation.Play(idleShake.name);
	}
	
	//Lock in place to the goocan in the middle
	public void MoveToCenterPositionInstant()
	{
		if(isDebugable)
		{
			Debug.Log("Move to center position instant");
		}
		
		// This stays at the origin when the matching focus object for the projection mode is
		// absent.
		Vector3 destination = ValueHash.Vector3Zero;

		//Using same camera settings that will be used on show level end
		CopyPropertiesToSmoothFollow(LevelSettings.Instance.showLevelSettingsStart);

		//Orthographic does need another focus
		if(MainCamera.Instance.Cam.orthographic)
		{
			if(FocusBeginLevel.ExistsNoSearch)
			{
				destination = LimitPositionCamera.Instance.GetLimitedDestination(FocusBeginLevel.Instance.transform.position);
			}
		}
		else
		{
			if(FocusBeginLevelPerspective.ExistsNoSearch)
			{
				destination = LimitPositionCamera.Instance.GetLimitedDestination(FocusBeginLevelPerspective.Instance.transform.position);
			}
		}
		
		//Use the same settings used by the camera on show level complete
		MoveCameraInstant(destination, LevelSettings.Instance.showLevelSettingsStart);
	}
	
	public void MoveToSpawnPositionInstant()
	{
		if(isDebugable)
		{
			Debug.Log("Move to spawn position instant");
		}
		CopyPropertiesToSmoothFollow(moveToStartSettings);

		LimitPositionCamera.Instance.AnalyzeAndSetForPartialBounds(CheckpointManager.Instance.GetTransform().position);
		Vector3 destination = LimitPositionCamera.Instance.GetLimitedDestination(CheckpointManager.Instance.GetTransform().position);
		// MoveCameraInstant takes its height from the settings, so zeroing y only makes the camera
		// aim at ground level.
		destination.y = 0.0f;
	
		MoveCameraInstant(destination, moveToStartSettings);
	}

	public void MoveToGoalPositionInstant()
	{
		if(isDebugable)
		{
			Debug.Log("Move to goal position instant");
		}
		
		//Use the end goal position anyway
		LimitPositionCamera.Instance.AnalyzeAndSetForPartialBounds(EndLevel.Instance.baseTransform.position);
		CopyPropertiesToSmoothFollow(LevelSettings.Instance.showLevelSettingsStart);

		//Position it
		Vector3 destination = LimitPositionCamera.Instance.GetLimitedDestination(EndLevel.Instance.baseTransform.position);
	
		MoveCameraInstant(destination, LevelSettings.Instance.showLevelSettingsStart);
	}
	
	public Vector3 GetAbsoluteStartPosition()
	{
		// Computes the same position MoveCameraInstant would produce for the first spawn with the
		// original settings, but does not move the camera.
		Vector3 position = Vector3.zero;
		
		Vector3 direction = Vector3.forward;                       
		direction = Quaternion.AngleAxis(LevelSettings.Instance.originalSettings.Angle, Vector3.up) * direction;
		
		// Note that this updates the shared partial bounds as a side effect.
		LimitPositionCamera.Instance.AnalyzeAndSetForPartialBounds(CheckpointManager.Instance.GetFirstSpawn().position);
		Vector3 realTarget = LimitPositionCamera.Instance.GetLimitedDestination(CheckpointManager.Instance.GetFirstSpawn().position);
		
		float x = realTarget.x + (direction.x * LevelSettings.Instance.originalSettings.Distance);
		float y = 1.0f * LevelSettings.Instance.originalSettings.Height;
		float z = realTarget.z + (direction.z * LevelSettings.Instance.originalSettings.Distance);
		
		position.Set(x, y, z);
		return position;
	}
	
	public void SetWindState(bool state)
	{
		// Levels without wind leave this field unset, so the call does nothing.
		if(wind != null)
		{
			wind.SetActive(state);
		}
	}

	/// <summary>
	/// Lets a caller check whether the active move is still its own and has not been taken over by
	/// a newer request.
	/// </summary>
	public bool AmICurrentlyMoving(Transform owner)
	{
		return (moveToPosition.enabled && moveToPosition.owner == owner);
	}
}
