using UnityEngine;

/// <summary>
/// The camera's move mode: glides to the placement its settings give around a point or a transform
/// (Distance away along forward turned by the angle, at the absolute world Height, looking at it)
/// and to the settings' size, then holds there, staying with the transform, until another mode
/// takes over. MasterCamera initializes it while disabled and then enables it.
/// </summary>
public class MoveToPosition : MonoBehaviour {
	/// <summary>
	/// How close a smooth-damped move must get to count as reached.
	/// </summary>
	public float positionReachedDistance = 0.1f;

	/// <summary>
	/// Set when the move follows a transform; null for a fixed point.
	/// </summary>
	[HideInInspector]
	public Transform targetTransform;
	/// <summary>
	/// Who asked for the move, so it can tell whether the camera is still its own.
	/// </summary>
	[HideInInspector]
	public Transform owner;

	private Vector3 targetPosition;
	private CameraSettings settings;
	private bool isPositionReached;

	private Vector3 startPosition;
	private float startSize;
	private float time;
	private Vector3 velocity;
	private float sizeVelocity;

	private Transform tf;

	public bool IsPositionReached {
		get { return isPositionReached; }
	}

	void Awake() {
		tf = transform;
	}

	#region Initialization

	public void Initialize(Vector3 position, CameraSettings settings) {
		Initialize(position, settings, null);
	}

	public void Initialize(Vector3 position, CameraSettings settings, Transform owner) {
		targetTransform = null;
		targetPosition = position;
		Begin(settings, owner);
	}

	public void Initialize(Transform target, CameraSettings settings) {
		Initialize(target, settings, null);
	}

	public void Initialize(Transform target, CameraSettings settings, Transform owner) {
		targetTransform = target;
		targetPosition = target.position;
		Begin(settings, owner);
	}

	/// <summary>
	/// The move starts from wherever the camera is when it is asked for.
	/// </summary>
	private void Begin(CameraSettings settings, Transform owner) {
		this.settings = settings;
		this.owner = owner;
		startPosition = tf.position;
		startSize = CurrentSize();
		time = 0;
		velocity = Vector3.zero;
		sizeVelocity = 0;
		isPositionReached = false;
	}

	#endregion

	/// <summary>
	/// Real time drives the move, so it carries on while the game's time is slowed or stopped. With
	/// interpolation the move takes exactly SmoothTime along the settings' curve; without, it is
	/// smooth-damped at up to MaxSpeed.
	/// </summary>
	void LateUpdate() {
		time += Time.unscaledDeltaTime;

		Vector3 target = GetTarget();
		Vector3 destination = GetCameraPosition(target);
		float size = settings.Size;

		if(settings.UseInterpolation) {
			float t = settings.SmoothTime > 0 ? Mathf.Clamp01(time / settings.SmoothTime) : 1f;
			float value = Mathm.Interpolate(0f, 1f, t, settings.InterpolType);
			tf.position = Vector3.LerpUnclamped(startPosition, destination, value);
			SetSize(Mathf.LerpUnclamped(startSize, size, value));
			isPositionReached = t >= 1f;
		}
		else {
			tf.position = Vector3.SmoothDamp(tf.position, destination, ref velocity, settings.SmoothTime, settings.MaxSpeed, Time.unscaledDeltaTime);
			SetSize(Mathf.SmoothDamp(CurrentSize(), size, ref sizeVelocity, settings.SmoothTime, Mathf.Infinity, Time.unscaledDeltaTime));
			isPositionReached = (destination - tf.position).sqrMagnitude <= positionReachedDistance * positionReachedDistance;
		}

		if(settings.AlterRotation) {
			tf.rotation = Quaternion.LookRotation(target - tf.position);
		}
	}

	/// <summary>
	/// A transform (a ninja) is looked at within the level's limits, as the follow camera that takes
	/// over from it does; a point is used as given, since callers limit it when they want to.
	/// </summary>
	private Vector3 GetTarget() {
		if(targetTransform != null) {
			targetPosition = targetTransform.position;
			if(Singleton<LimitPositionCamera>.ExistsNoSearch) {
				return Singleton<LimitPositionCamera>.Instance.GetLimitedDestination(targetPosition);
			}
		}
		return targetPosition;
	}

	/// <summary>
	/// Only an Override angle is the settings' own; the other modes keep the player's angle for the
	/// level.
	/// </summary>
	private Vector3 GetCameraPosition(Vector3 target) {
		float angle = settings.CameraAngleMode == CameraAngleMode.Override ? settings.Angle : Singleton<LevelSettings>.Instance.playerSettings.Angle;
		Vector3 direction = Quaternion.AngleAxis(angle, Vector3.up) * Vector3.forward;

		Vector3 position;
		position.x = target.x + direction.x * settings.Distance;
		position.y = settings.Height;
		position.z = target.z + direction.z * settings.Distance;
		return position;
	}

	/// <summary>
	/// Size is the orthographic size or the field of view, whichever the camera uses.
	/// </summary>
	private float CurrentSize() {
		Camera cam = Singleton<MainCamera>.Instance.Cam;
		return cam.orthographic ? cam.orthographicSize : cam.fieldOfView;
	}

	private void SetSize(float size) {
		Camera cam = Singleton<MainCamera>.Instance.Cam;
		if(cam.orthographic) {
			Singleton<MainCamera>.Instance.SetMasterOrthoSize(size, false);
		}
		else {
			Singleton<MainCamera>.Instance.IncrementFOV(size - cam.fieldOfView, false);
		}
	}
}
