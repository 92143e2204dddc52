using UnityEngine;

/// <summary>
/// Turns one part of a guard (head, shoulders, projector) around a single axis: the LeftRight
/// subclasses turn around the vertical axis (yaw, positive to the right), the UpDown ones around
/// the side axis (pitch, positive down). Angles are degrees from the part's rest pose, limited to
/// angleConstraint unless disregardConstraints is set.
/// Calls turn the part at once, so they work while this component is disabled: instant sets the
/// angle, a speed moves one step smoothed by speed times the frame time (callers repeat it each
/// frame). Only a followed Target keeps turning on its own, in Update, while enabled.
/// </summary>
public abstract class TargetRotationGuard : MonoBehaviour {
	/// <summary>
	/// The part that turns; the component's own transform when left empty. Each rotator sets its
	/// part's whole local rotation, so two rotators need two parts (a neck and a head, say).
	/// </summary>
	public Transform rotatingPart;
	public MinMax angleConstraint;
	public float baseAngle;
	public bool disregardConstraints;

	private Transform tf;
	private Quaternion restRotation;
	private bool isYaw;
	private bool isCached;

	private float currentAngle;
	private float targetAngle;

	private Target lookTarget;
	private float lookSpeed;
	private bool lookInstant;

	/// <summary>
	/// Degrees still left between the current and the target angle, always positive.
	/// </summary>
	public float deltaAngle {
		get { return Mathf.Abs(targetAngle - currentAngle); }
	}

	void Awake() {
		Cache();
	}

	void Update() {
		if (!lookTarget)
			return;

		targetAngle = Constrain(GetAngleTowards(lookTarget.position));
		if (lookInstant)
			currentAngle = targetAngle;
		else
			Step(lookSpeed);
		Apply();
	}

	/// <summary>
	/// Instant sets the angle at once; otherwise only the target changes, and the part stays until
	/// a call with a speed steps it.
	/// </summary>
	public void LookAt(float angle, bool instant) {
		Cache();
		lookTarget = null;
		targetAngle = Constrain(angle);
		if (instant) {
			currentAngle = targetAngle;
			Apply();
		}
	}

	public void LookAt(float angle, float speed) {
		Cache();
		lookTarget = null;
		targetAngle = Constrain(angle);
		Step(speed);
		Apply();
	}

	/// <summary>
	/// Faces the target now and keeps following it in Update, so a moving target or a moving guard
	/// is tracked until another call takes over.
	/// </summary>
	public void LookAt(Target target, float speed, bool instant) {
		Cache();
		lookTarget = target;
		lookSpeed = speed;
		lookInstant = instant;
		targetAngle = Constrain(GetAngleTowards(target.position));
		if (instant)
			currentAngle = targetAngle;
		else
			Step(speed);
		Apply();
	}

	/// <summary>
	/// One step back to baseAngle; called every frame until deltaAngle is small enough.
	/// </summary>
	public void ReturnToBase(float speed) {
		Cache();
		lookTarget = null;
		targetAngle = baseAngle;
		Step(speed);
		Apply();
	}

	public void ReturnToBaseInstant() {
		Cache();
		lookTarget = null;
		targetAngle = baseAngle;
		currentAngle = baseAngle;
		Apply();
	}

	/// <summary>
	/// Other components may call in before this one's Awake, so the rest pose is taken on first use.
	/// </summary>
	private void Cache() {
		if (isCached)
			return;

		tf = rotatingPart != null ? rotatingPart : transform;
		restRotation = tf.localRotation;
		// HeadUpDown and ProjectorUpDown pitch; HeadLeftRight and ShoulderLeftRight yaw.
		isYaw = !GetType().Name.EndsWith("UpDown");
		isCached = true;
	}

	private float Constrain(float angle) {
		if (disregardConstraints)
			return angle;
		return Mathf.Clamp(angle, Mathf.Min(angleConstraint.min, angleConstraint.max), Mathf.Max(angleConstraint.min, angleConstraint.max));
	}

	private void Step(float speed) {
		currentAngle = Mathf.Lerp(currentAngle, targetAngle, speed * Time.deltaTime);
	}

	private void Apply() {
		tf.localRotation = restRotation * Quaternion.AngleAxis(currentAngle, isYaw ? Vector3.up : Vector3.right);
	}

	/// <summary>
	/// The angle around this part's axis that points it at position, measured in its rest pose.
	/// </summary>
	private float GetAngleTowards(Vector3 position) {
		Quaternion restWorld = tf.parent != null ? tf.parent.rotation * restRotation : restRotation;
		Vector3 local = Quaternion.Inverse(restWorld) * (position - tf.position);

		if (isYaw)
			return Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;

		float horizontal = Mathf.Sqrt(local.x * local.x + local.z * local.z);
		return Mathf.Atan2(-local.y, horizontal) * Mathf.Rad2Deg;
	}
}
