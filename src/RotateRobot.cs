/*
 * ApplyRotation stores a look point and speed, then enables the component. OnEnable hands them to
 * the feet constraint. Update then waits for the frame skip, waits until the rotation angle is
 * near zero, releases the constraint and disables itself.
 */
using PathologicalGames;
using UnityEngine;


public class RotateRobot : MonoBehaviour, IRotatableConstraint
{
	// ---------------- Properties ---------------
	// Manual
	public FrameCountSkip frameSkip;
	public SmoothLookAtConstraint feet;

	// Variables
	INormalizedRotationAngle iNormalizedRotationAngle;
	Vector3 lookAtPoint;
	float angularSpeed;
	/// <summary>
	/// 0 waits on frameSkip, 1 waits for facing, 2 shuts down next frame.
	/// </summary>
	int state;
	// ----------------- Unity -------------------
	void Awake()
	{
		iNormalizedRotationAngle = GetComponent<INormalizedRotationAngle>();
	}

	void OnEnable()
	{
		feet.position = lookAtPoint;
    	feet.speed = angularSpeed;
    	feet.enabled = true;
		state = 0;
	}

	void Update()
	{
		switch(state)
		{
			case 0:
				if (frameSkip.IsTargetReached()) {
					state = 1;
				}
			break;

			case 1:
				// A normalized angle within 0.01 of zero counts as facing the target.
				if (Mathf.Abs(iNormalizedRotationAngle.NormalizedRotationAngle) <= 0.01f) {
					feet.enabled = false;
					state = 2;
				}
			break;
			case 2:
				enabled = false;
			break;
		}
	}
	// ------------------ Interface IRotation -----------
	public void ApplyRotation(Vector3 lookAtPoint, float angularSpeed)
	{
		// Fields are set before enabling, so OnEnable passes them on; if already enabled, OnEnable
		// does not rerun and feet keep the old target.
		this.lookAtPoint = lookAtPoint;
		this.angularSpeed = angularSpeed;
		enabled = true;
	}
}
