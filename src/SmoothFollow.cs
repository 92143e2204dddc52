using UnityEngine;

/// <summary>
/// The camera's follow mode: each frame it asks its callback where the target is and glides to the
/// spot Distance away from it along forward turned Angle degrees about Y, at the absolute world
/// Height, looking at the target. An alter-camera trigger's placement is eased to; null eases back
/// to the placement last set through Distance, Height and Angle. Disabled, it leaves the camera be.
/// </summary>
public class SmoothFollow : Singleton<SmoothFollow> {
	public float smoothTime = 0.3f;
	public float maxSpeed = Mathf.Infinity;
	/// <summary>
	/// Seconds an alter-camera placement takes to settle.
	/// </summary>
	public float propertySmoothTime = 1f;
	/// <summary>
	/// How close the camera must be to its spot to count as there.
	/// </summary>
	public float positionReachedDistance = 0.1f;

	[SerializeField]
	private float distance = 95f;
	[SerializeField]
	private float height = 105f;
	[SerializeField]
	private float angle = 225f;

	private float baseDistance;
	private float baseHeight;
	private float baseAngle;
	private float targetDistance;
	private float targetHeight;
	private float targetAngle;
	private float distanceVelocity;
	private float heightVelocity;
	private float angleVelocity;

	private Vector3 velocity;
	private float overrideSmoothTime;
	private float overrideTimeCnt;
	private bool isPositionReached;
	private GetTargetPositionDelegate getTargetPosition;
	private Transform tf;

	public bool IsPositionReached {
		get { return isPositionReached; }
	}

	public float Distance {
		get { return distance; }
		set {
			distance = value;
			baseDistance = value;
			targetDistance = value;
		}
	}

	public float Height {
		get { return height; }
		set {
			height = value;
			baseHeight = value;
			targetHeight = value;
		}
	}

	public float Angle {
		get { return angle; }
		set {
			angle = value;
			baseAngle = value;
			targetAngle = value;
		}
	}

	void Awake() {
		CacheSingleton(this);
		tf = transform;
		Distance = distance;
		Height = height;
		Angle = angle;
	}

	void LateUpdate() {
		if (getTargetPosition == null) {
			return;
		}

		float currentSmoothTime = smoothTime;
		if (overrideTimeCnt > 0f) {
			overrideTimeCnt -= Time.unscaledDeltaTime;
			currentSmoothTime = overrideSmoothTime;
		}

		distance = Mathf.SmoothDamp(distance, targetDistance, ref distanceVelocity, propertySmoothTime);
		height = Mathf.SmoothDamp(height, targetHeight, ref heightVelocity, propertySmoothTime);
		angle = Mathf.SmoothDampAngle(angle, targetAngle, ref angleVelocity, propertySmoothTime);

		Vector3 targetPosition = getTargetPosition();
		if (Singleton<LimitPositionCamera>.ExistsNoSearch) {
			targetPosition = Singleton<LimitPositionCamera>.Instance.GetLimitedDestination(targetPosition);
		}
		Vector3 direction = Quaternion.AngleAxis(angle, Vector3.up) * Vector3.forward;
		Vector3 destination;
		destination.x = targetPosition.x + direction.x * distance;
		destination.y = height;
		destination.z = targetPosition.z + direction.z * distance;

		tf.position = Vector3.SmoothDamp(tf.position, destination, ref velocity, currentSmoothTime, maxSpeed);
		tf.rotation = Quaternion.LookRotation(targetPosition - tf.position);
		isPositionReached = (destination - tf.position).sqrMagnitude <= positionReachedDistance * positionReachedDistance;
	}

	/// <summary>
	/// Starts following whatever the callback reports from now on.
	/// </summary>
	public void Follow(GetTargetPositionDelegate getTargetPosition) {
		this.getTargetPosition = getTargetPosition;
		isPositionReached = false;
		enabled = true;
	}

	public void SetNewProperty(AlterCameraProperty alterCameraProperty) {
		if (alterCameraProperty == null) {
			targetDistance = baseDistance;
			targetHeight = baseHeight;
			targetAngle = baseAngle;
			return;
		}

		targetDistance = alterCameraProperty.distance;
		targetHeight = alterCameraProperty.height;
		targetAngle = alterCameraProperty.angle;
	}

	/// <summary>
	/// Follows with another smooth time for that many real seconds, then with smoothTime again.
	/// </summary>
	public void SetSmoothTimeForSeconds(float smoothTime, float seconds) {
		overrideSmoothTime = smoothTime;
		overrideTimeCnt = seconds;
	}
}
