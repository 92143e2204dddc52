/*
 * Drives a multi-stage monument through a state machine kept in an int. Public calls (ShowNext,
 * Rotate, Reset) only latch request flags, and Update consumes them according to the current
 * MonumentState. A next request from Hidden or Active starts PresentationRoutine, which plays an
 * emerge clip with camera moves and shake and returns the state to Active. In Active, a hit or
 * reset starts a timed rotation of the revolver and both obelisk parts. Rotating then snaps them
 * to their targets and refreshes the pathfinding graph over the monument's bounds. Hits also pin
 * minions inside the bounds and split drag groups that the bounds divide.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;

public class Monument : Singleton<Monument>, IMonument, IResetable {
	
	public Animation monumentAnimation;
	public Animation obeliskAnimation;
	
	[Header("References")]
	public Collider boundsCollider;
	
	public Transform revolver;
	public Transform bottomObelisk;
	public Transform topObelisk;
	
	public Transform[] stickObjects;
	
	[Header("Rotation settings")]
	public float rotationSpeed;
	public InterpolationType interpolationType;
	/// <summary>
	/// Rotation progress. It grows by Time.deltaTime * rotationSpeed, so a rotation lasts
	/// 1/rotationSpeed seconds; rotationSpeed 2 gives 0.5 s.
	/// </summary>
	float cnt;
	
	public bool IsRotating{get{return state == (int)MonumentState.Rotating;}}
	
	
	public bool waitForCameraAtEmerge;
	[Header("Camera settings")]
	public bool focusCameraOnEmerge = true;
	public MoveCameraSettings focusCameraSettings;
	public RetractCameraSettings retractCameraSettings;
	
	
	public float waitTimeBeforeMonument;
	public float waitTimeAtMonument;
	
	[Header("Animations and sound")]
	public AnimationClip hideMonument;
	public AnimationClip showMonumentFirst;
	public AnimationClip showMonumentSecond;
	public AudioSource rotateSFX;
	public AudioSource firstEmergeSFX;
	public AudioSource secondEmergeSFX;
	
	[Header("Behaviour")]
	public bool freezeControls;
	
	public GameObject[] enableOnFirstEmerge;
	public GameObject[] disableOnFirstEmerge;
	
	/// <summary>
	/// Pathfinding update region, taken once in Awake from boundsCollider.bounds and reused after
	/// every emerge and rotation.
	/// </summary>
	GraphUpdateObject graphUpdateObject = new GraphUpdateObject();
	
	/// <summary>
	/// Holds a MonumentState value cast to int; Reset compares it numerically, so it depends on the
	/// enum's order.
	/// </summary>
	int state;
	/// <summary>
	/// Request latches set from outside and consumed in Update, only in the states that read them.
	/// </summary>
	bool nextRequest;
	bool hitRequest;
	bool rotateToStartRequest;
	
	Quaternion fromRotation;
	Quaternion toRotation;
	
	Quaternion fromRotationBottomObelisk;
	Quaternion toRotationBottomObelisk;
	
	Quaternion fromRotationTopObelisk;
	Quaternion toRotationTopObelisk;

	void Awake() {
		Singleton<Monument>.CacheSingleton(this);
		
		graphUpdateObject.bounds = boundsCollider.bounds;
		graphUpdateObject.updatePhysics = true;
	}
	
	void Update () {
		// Pitch follows Time.timeScale so the sounds slow down with the game; this only happens
		// when all three sources are assigned.
		if (rotateSFX != null && firstEmergeSFX != null && secondEmergeSFX != null) {
			rotateSFX.pitch = Time.timeScale;
			firstEmergeSFX.pitch = Time.timeScale;
			secondEmergeSFX.pitch = Time.timeScale;
		}
		
		switch (state) {
			case (int)MonumentState.Hidden: {
				if (nextRequest) {
					EnableGameobjectsOnFirstEmerge();
					DisableGameobjectsOnFirstEmerge();
					
					Singleton<LimitPositionCamera>.Instance.AnalyzeAndSetForPartialBounds(Singleton<MinionManager>.Instance.currentMinionTransform.position);
					
					StartCoroutine(PresentationRoutine(showMonumentFirst, firstEmergeSFX));
					nextRequest = false;
					state = (int)MonumentState.Emerging;
				}
				
				break;
			}
			
			case (int)MonumentState.Emerging: {
				// ShowNext calls that arrive during an emerge are discarded every frame rather
				// than queued.
				nextRequest = false;
				break;
			}
			
			case (int)MonumentState.Active: {
				if (nextRequest) {
					StartCoroutine(PresentationRoutine(showMonumentSecond, secondEmergeSFX));
					nextRequest = false;
					state = (int)MonumentState.Emerging;
				} else if (rotateToStartRequest) {
					rotateToStartRequest = false;
					hitRequest = false;
					
					cnt = 0;
					
					fromRotation = revolver.localRotation;
					toRotation = Quaternion.AngleAxis(0, Vector3.up);
					// Both flags are already cleared, so a reset that stops here is used up
					// without moving anything. Quaternion.Angle lies between 0 and 180, so a
					// revolver within 10 degrees of identity, or more than 170 degrees from it
					// (for example after two 90 degree hits), is left as it is.
					if (Quaternion.Angle(fromRotation, toRotation) < 10f || Quaternion.Angle(fromRotation, toRotation) > 170f) break;
					
					fromRotationBottomObelisk = bottomObelisk.localRotation;
					toRotationBottomObelisk = Quaternion.AngleAxis(0, Vector3.up);
					
					fromRotationTopObelisk = topObelisk.localRotation;
					toRotationTopObelisk = Quaternion.AngleAxis(0, Vector3.up);
					
					obeliskAnimation.Play();
					rotateSFX.Play();
					
					state = (int)MonumentState.Rotating;
				} else if (hitRequest) {
					hitRequest = false;
					
					state = (int)MonumentState.Rotating;
					cnt = 0;

					obeliskAnimation.Play();

					fromRotation = revolver.localRotation;
					// Right-multiplying turns each part about its own local up axis: the revolver
					// by +90 degrees, and both obelisk parts by -90 degrees so they
					// counter-rotate.
					toRotation = fromRotation*Quaternion.AngleAxis(90, Vector3.up);
					
					fromRotationBottomObelisk = bottomObelisk.localRotation;
					toRotationBottomObelisk = fromRotationBottomObelisk*Quaternion.AngleAxis(-90, Vector3.up);
					
					fromRotationTopObelisk = topObelisk.localRotation;
					toRotationTopObelisk = fromRotationTopObelisk*Quaternion.AngleAxis(-90, Vector3.up);
					
					// Enabled before CheckNinjaPositions because Unity reports empty bounds for a
					// disabled collider; it is disabled again when the rotation ends.
					boundsCollider.enabled = true;
					CheckNinjaPositions();
					
					
					Singleton<MasterCamera>.Instance.ShakeLoop(false);
					
					rotateSFX.Play();
				} else break;
				
				break;
			}
			
			case (int)MonumentState.Rotating: {
				cnt += Time.deltaTime*rotationSpeed;
				
				// cnt is clamped to the range 0 to 1 before easing with interpolationType, and the
				// target rotations are assigned exactly once cnt reaches 1.
				float normInterpolatedTime = Mathm.Interpolate(0f, 1f, Mathf.Clamp01(cnt), interpolationType);
				
				Quaternion quaternion = Quaternion.Lerp(fromRotation, toRotation, normInterpolatedTime);
				Quaternion quaternionBottomObelisk = Quaternion.Lerp(fromRotationBottomObelisk, toRotationBottomObelisk, normInterpolatedTime);
				Quaternion quaternionTopObelisk = Quaternion.Lerp(fromRotationTopObelisk, toRotationTopObelisk, normInterpolatedTime);
				
				revolver.localRotation = quaternion;
				bottomObelisk.localRotation = quaternionBottomObelisk;
				topObelisk.localRotation = quaternionTopObelisk;

				if (cnt >= 1f) {
					// A hit that arrives mid-rotation is dropped here rather than run; a pending
					// reset survives and is handled once the state is Active again.
					hitRequest = false;
					
					revolver.localRotation = toRotation;
					bottomObelisk.localRotation = toRotationBottomObelisk;
					topObelisk.localRotation = toRotationTopObelisk;
					
					state = (int)MonumentState.Active;
					
					Singleton<MinionManager>.Instance.StopAllStickingToObject();
					
					Singleton<NavigationManager>.Instance.UpdateNavigationGrid(graphUpdateObject);
					
					boundsCollider.enabled = false;
					
					Singleton<MasterCamera>.Instance.StopShake();
				}
				
				break;
			}
		}
	}

	void OnDisable() {
		StopAllCoroutines();
	}
	
	IEnumerator PresentationRoutine(AnimationClip animationClip, AudioSource audioSource) {
		Singleton<PinchZoom>.Instance.CanPinchZoom = false;
		
		if (freezeControls) Singleton<FreezeManager>.Instance.FreezeAll();
		
		// Copied before the wait so the later return move to the minion uses the player's camera
		// settings.
		retractCameraSettings.CopyPropertiesFrom(Singleton<LevelSettings>.Instance.playerSettings);

		yield return Yielders.GetRealTime(waitTimeBeforeMonument);

		if (focusCameraOnEmerge) Singleton<MasterCamera>.Instance.MoveToPosition(revolver.position, focusCameraSettings);
		if (waitForCameraAtEmerge) while (!Singleton<MasterCamera>.Instance.IsCameraAtPosition && Singleton<GameplayManager>.Instance.IsPlaying) yield return null;

		monumentAnimation.clip = animationClip;
		monumentAnimation.Play();

		Singleton<MasterCamera>.Instance.ShakeLoop(true);
		
		audioSource.Play();

		// Also ends when GameplayManager is missing or not playing, so the cleanup below still
		// runs when the level stops.
		while(monumentAnimation.isPlaying && Singleton<GameplayManager>.ExistsNoSearch && Singleton<GameplayManager>.Instance.IsPlaying) {
			yield return null;
		}
		
		Singleton<MasterCamera>.Instance.StopShake();
		
		// Called whether or not freezeControls froze anything.
		Singleton<FreezeManager>.Instance.UnfreezeAll();

		Singleton<NavigationManager>.Instance.UpdateNavigationGrid(graphUpdateObject);

		// Hit and reset requests latched during the emerge are discarded here instead of being run
		// once Active.
		hitRequest = false;
		rotateToStartRequest = false;
		boundsCollider.enabled = false;
		state = (int)MonumentState.Active;

		// The camera returns to the minion only while gameplay continues; otherwise the following
		// wait ends at once.
		if (Singleton<GameplayManager>.Instance.IsPlaying) {
			if (waitTimeAtMonument > 0) yield return Yielders.GetRealTime(waitTimeAtMonument);
			Singleton<MasterCamera>.Instance.MoveToPosition(Singleton<MinionManager>.Instance.currentMinion.transform, retractCameraSettings);
		}

		while(!Singleton<MasterCamera>.Instance.IsCameraAtPosition && Singleton<GameplayManager>.ExistsNoSearch && Singleton<GameplayManager>.Instance.IsPlaying) {
			yield return null;
		}

		Singleton<MasterCamera>.Instance.FollowNinja();
		
		Singleton<PinchZoom>.Instance.CanPinchZoom = true;
	}
	
	[ContextMenu("Align camera")]
	void AlignCamera() {
		Singleton<LevelSettings>.Instance.MoveCameraInstant(revolver.position, focusCameraSettings);
	}
	
	void EnableGameobjectsOnFirstEmerge() {
		for (int i = 0; i < enableOnFirstEmerge.Length; i++) {
			if (enableOnFirstEmerge[i] != null) enableOnFirstEmerge[i].SetActive(true);
		}
	}
	
	void DisableGameobjectsOnFirstEmerge() {
		for (int i = 0; i < disableOnFirstEmerge.Length; i++) {
			if (disableOnFirstEmerge[i] != null) disableOnFirstEmerge[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Each minion inside the bounds is moved to the stick object indexed by its ID and stuck to
	/// it, so stickObjects needs an entry for every minion ID. ActiveNinjas must hold at least one
	/// ID.
	/// </summary>
	void CheckNinjaPositions() {
		IIdentificable iIdentificable = null;
		
		for (int i = 0; i < Singleton<MinionManager>.Instance.minionsAll.Count; i++) {
			Vector3 minionPosition = Singleton<MinionManager>.Instance.minionsAll[i].transform.position;
			iIdentificable = Singleton<MinionManager>.Instance.minionsAll[i].GetComponent<IIdentificable>();
			
			if (boundsCollider.bounds.Contains(minionPosition)) {
				stickObjects[iIdentificable.ID].position = minionPosition;
				Singleton<NinjaCache>.Instance.GetStickNinja(iIdentificable.ID).StickToObject(stickObjects[iIdentificable.ID]);
			}
		}
		
		int activeNinjaID = Singleton<DragManager>.Instance.ActiveNinjas[0];
		bool activeNinjaInMonument = boundsCollider.bounds.Contains(Singleton<NinjaCache>.Instance.GetTransform(activeNinjaID).position);
		
		bool ninja1InMonument = false;
		bool ninja2InMonument = false;
		
		// The two flags mean "on the other side of the bounds from the active ninja", not
		// "inside", and only positions 1 and 2 are recorded. For example, with the active ninja
		// inside, ninja 1 outside and ninja 2 inside, only the first flag is set, so only
		// ActiveNinjas[1] is released.
		for (int i = 1; i < Singleton<DragManager>.Instance.ActiveNinjas.Count; i++) {
			int contOtherNinjaID = Singleton<DragManager>.Instance.ActiveNinjas[i];
			
			bool contOtherNinjaInMonument = boundsCollider.bounds.Contains(Singleton<NinjaCache>.Instance.GetTransform(contOtherNinjaID).position);
			
			if (activeNinjaInMonument != contOtherNinjaInMonument) {
				if (i == 1) ninja1InMonument = true;
				else if (i == 2) ninja2InMonument = true;
			}
		}
		
		if (ninja1InMonument && ninja2InMonument) Singleton<DragManager>.Instance.ReleaseOthersFromWheel(activeNinjaID);
		else if (ninja1InMonument && !ninja2InMonument) Singleton<DragManager>.Instance.ReleaseFromWheelWithID(Singleton<DragManager>.Instance.ActiveNinjas[1]);
		else if (!ninja1InMonument && ninja2InMonument) Singleton<DragManager>.Instance.ReleaseFromWheelWithID(Singleton<DragManager>.Instance.ActiveNinjas[2]);
		
		// When either container holds two ninjas, the first two inactive ninjas are compared, and
		// if the bounds split them the containers are separated.
		if (Singleton<DragManager>.Instance.FirstContainerNinjasCount == 2 || Singleton<DragManager>.Instance.SecondContainerNinjasCount == 2) {
			int inactiveNinja1ID = Singleton<DragManager>.Instance.InactiveNinjas[0];
			int inactiveNinja2ID = Singleton<DragManager>.Instance.InactiveNinjas[1];
			
			bool inactiveNinja1InMonument = boundsCollider.bounds.Contains(Singleton<NinjaCache>.Instance.GetTransform(inactiveNinja1ID).position);
			bool inactiveNinja2InMonument = boundsCollider.bounds.Contains(Singleton<NinjaCache>.Instance.GetTransform(inactiveNinja2ID).position);
			
			if (inactiveNinja1InMonument != inactiveNinja2InMonument) {
				Singleton<DragManager>.Instance.SeparateContainersExternal();
			}
		}
	}
	
	public void ShowNext() {
		nextRequest = true;
	}
	
	public void Rotate() {
		hitRequest = true;
	}
	
	public void Reset() {
		// Only states numbered after Emerging latch the request. A request made while Rotating
		// waits until the rotation ends, because only Active reads it.
		if (state > (int)MonumentState.Emerging) rotateToStartRequest = true;
	}
}
