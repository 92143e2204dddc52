using UnityEngine;

/// <summary>
/// Picks the shuriken's target: the nearest enabled Aimable within maxRange, inside the allowed
/// angle from the thrower's forward and with nothing on the ray cast mask in between. Also keeps
/// how the player chose to aim.
/// </summary>
public class AimManager : Singleton<AimManager> {
	public float maxRange = 10f;
	[ShowOnly] public AimJoystickType aimJoystickType;

	void Awake() {
		CacheSingleton(this);
	}

	/// <summary>
	/// The nearest Aimable the thrower can aim at, or null; angle is the unsigned horizontal angle
	/// between the thrower's forward and that Aimable (0 when there is none).
	/// </summary>
	public Aimable GetTarget(Transform thrower, float maxAngle, out float angle, LayerMask rayCastMask) {
		Aimable nearest = null;
		float nearestDistance = maxRange;
		angle = 0f;

		Vector3 origin = thrower.position;
		Vector3 forward = thrower.forward;
		forward.y = 0f;

		foreach (Aimable aimable in FindObjectsOfType<Aimable>()) {
			if (!aimable.enabled || aimable.Tf == null) {
				continue;
			}
			Vector3 toAimable = aimable.Position - origin;
			toAimable.y = 0f;
			float distance = toAimable.magnitude;
			if (distance > nearestDistance) {
				continue;
			}
			float angleToAimable = Vector3.Angle(forward, toAimable);
			if (angleToAimable > maxAngle || IsBlocked(origin, aimable, rayCastMask)) {
				continue;
			}
			nearest = aimable;
			nearestDistance = distance;
			angle = angleToAimable;
		}
		return nearest;
	}

	public void SetAimJoystickType(AimJoystickType type) {
		aimJoystickType = type;
	}

	/// <summary>
	/// Blocked when the line at the thrower's height first hits something other than the
	/// Aimable's own colliders.
	/// </summary>
	bool IsBlocked(Vector3 origin, Aimable aimable, LayerMask rayCastMask) {
		Vector3 end = aimable.Position;
		end.y = origin.y;
		RaycastHit hit;
		if (!Physics.Linecast(origin, end, out hit, rayCastMask)) {
			return false;
		}
		return !hit.transform.IsChildOf(aimable.Tf);
	}
}
