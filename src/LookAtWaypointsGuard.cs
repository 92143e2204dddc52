using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Turns the guard's head and shoulders towards where it is walking: the nav mesh agent's steering
/// target while it has a path, back to their rest angles when it has none.
/// </summary>
public class LookAtWaypointsGuard : MonoBehaviour, IForceLookForward {
	public LookSettings lookSettings;

	private NavMeshAgent navMeshAgent;
	private HeadLeftRight headLeftRight;
	private ShoulderLeftRight shoulderLeftRight;
	private HeadUpDown headUpDown;
	private Target lookTarget = new Target();

	void Awake() {
		navMeshAgent = GetComponent<NavMeshAgent>();
		headLeftRight = GetComponent<HeadLeftRight>();
		shoulderLeftRight = GetComponent<ShoulderLeftRight>();
		headUpDown = GetComponent<HeadUpDown>();
	}

	void Update() {
		// Each call turns the parts one step, so they follow a moving steering target smoothly.
		if (navMeshAgent.enabled && navMeshAgent.hasPath && !navMeshAgent.isStopped) {
			lookTarget.SetTarget(navMeshAgent.steeringTarget);
			headLeftRight.LookAt(lookTarget, lookSettings.headLeftRightSpeed, false);
			shoulderLeftRight.LookAt(lookTarget, lookSettings.shoulderLeftRightSpeed, false);
		}
		else {
			headLeftRight.ReturnToBase(lookSettings.headLeftRightSpeed);
			shoulderLeftRight.ReturnToBase(lookSettings.shoulderLeftRightSpeed);
		}
	}

	void OnDisable() {
		lookTarget.Reset();
	}

	#region IForceLookForward
	public void ForceLookForward() {
		headLeftRight.ReturnToBaseInstant();
		shoulderLeftRight.ReturnToBaseInstant();
		headUpDown.ReturnToBaseInstant();
	}
	#endregion
}
