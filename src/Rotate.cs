using UnityEngine;

/// <summary>
/// Turns the ninja about the vertical axis to face the direction given last, the way the rotation
/// properties say. An override replaces the properties while a skill is charging.
/// </summary>
public class Rotate : MonoBehaviour, IOverrideableRotationProperties
{
	#region Serialized fields

	public RotationPropertiesNinja rotationProperties;

	#endregion

	#region Private fields

	private Transform tf;
	private Vector3 lookDirection;
	private RotationPropertiesNinja appliedRotationProperties;
	private RotationPropertiesNinja overrideRotationProperties;
	private bool isOverridden;
	[SerializeField, ShowOnly] private float normalizedAngle;

	#endregion

	/// <summary>
	/// The angle still to turn, 0 when facing the direction and 1 when facing away from it.
	/// </summary>
	public float NormalizedAngle { get { return normalizedAngle; } }

	#region Main methods

	void Awake()
	{
		tf = transform;
		appliedRotationProperties = rotationProperties;
	}

	void Update()
	{
		if (lookDirection == Vector3.zero)
			return;

		RotationPropertiesNinja properties = isOverridden ? overrideRotationProperties : appliedRotationProperties;
		Quaternion targetRotation = Quaternion.LookRotation(lookDirection);

		switch (properties.rotationType)
		{
			case RotationType.Towards:
				float step = properties.disregardDeltaTime ? properties.angularSpeed : properties.angularSpeed * Time.deltaTime;
				tf.rotation = Quaternion.RotateTowards(tf.rotation, targetRotation, step);
				break;
			case RotationType.Lerp:
				tf.rotation = Quaternion.Lerp(tf.rotation, targetRotation, properties.InterpolationFactorWithDeltaTime);
				break;
			case RotationType.Slerp:
				tf.rotation = Quaternion.Slerp(tf.rotation, targetRotation, properties.InterpolationFactorWithDeltaTime);
				break;
		}

		normalizedAngle = Quaternion.Angle(tf.rotation, targetRotation) / 180f;
	}

	#endregion

	#region Rotation

	/// <summary>
	/// Only the ground part of the direction counts; a vertical or zero direction keeps the last.
	/// </summary>
	public void ApplyRotation(Vector3 direction)
	{
		ApplyRotation(direction, rotationProperties);
	}

	/// <summary>
	/// The given properties hold until the next ApplyRotation.
	/// </summary>
	public void ApplyRotation(Vector3 direction, RotationPropertiesNinja rotationProperties)
	{
		appliedRotationProperties = rotationProperties;
		direction.y = 0f;
		if (direction.sqrMagnitude < 0.000001f)
			return;
		lookDirection = direction.normalized;
		normalizedAngle = Vector3.Angle(tf.forward, lookDirection) / 180f;
	}

	#endregion

	#region IOverrideableRotationProperties implementation

	public void EnableRotationOverride(RotationPropertiesNinja rotationProperties)
	{
		overrideRotationProperties = rotationProperties;
		isOverridden = true;
	}

	public void DisableRotationOverride()
	{
		isOverridden = false;
	}

	#endregion
}
