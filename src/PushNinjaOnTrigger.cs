/*
 * Pushes any IPushable that enters this trigger along the object's forward axis, away from the
 * side it came in on. The exception is the blocked side found by AnalyzeForbiddenPushDirections:
 * when the body is on that side, it is pushed toward it instead. That method casts 2-unit rays
 * forward and back and records which side has an obstacle. When both sides are blocked, it defers
 * to LevelSettings for this object's ID, and otherwise picks the nearer hit.
 */
using UnityEngine;

public class PushNinjaOnTrigger : MonoBehaviour {
	private Transform tf;
	private Collider baseCollider;
	public PushSettings pushSettings2;
	public LayerMask raycastMask;

	private IIdentificable iIdentificable;

	[SerializeField, ShowOnly]
	private Position forbiddenPosition = Position.None;

	private void Awake () {
		tf = transform;
		baseCollider = GetComponent<Collider>();
		// Expects a parent that carries an IIdentificable. Its ID is used when both sides are
		// blocked.
		iIdentificable = transform.parent.GetComponent<IIdentificable>();
	}

	/// <summary>
	/// The collider follows the component's enabled state, so pushes only happen while this script
	/// is enabled.
	/// </summary>
	private void OnEnable() {
		baseCollider.enabled = true;
	}
	private void OnDisable() {
		baseCollider.enabled = false;
	}

	private void OnTriggerEnter(Collider other) {
		IPushable potentialPushable = other.GetComponent<IPushable>();
		Vector3 direction = Vector3.zero;
		// For any result other than InFrontOf or Behind, direction stays zero, and Push is still
		// called with it.
		switch (tf.TargetLocationFrontBack(other.transform.position)) {
			case Position.InFrontOf:
				if(forbiddenPosition == Position.InFrontOf) {
					direction = -tf.forward;
				}
				else {
					direction = tf.forward;
				}
				break;
			case Position.Behind:
				if(forbiddenPosition == Position.Behind) {
					direction = tf.forward;
				}
				else {
					direction = -tf.forward;
				}
				break;
		}
		if(potentialPushable != null) {
			potentialPushable.Push(direction, pushSettings2);
		}
	}

	public void AnalyzeForbiddenPushDirections() {
		forbiddenPosition = Position.None;
		Ray ray = new Ray();
		Vector3 origin = transform.position;
		// Casts at a fixed world height of 0.3, whatever the object's own height.
		origin.y = 0.3f;
		ray.origin = origin;
		ray.direction = transform.forward;
		int raysWithHit = 0;
		RaycastHit hitForward;
		if(Physics.Raycast(ray, out hitForward, 2f, raycastMask, QueryTriggerInteraction.Ignore)) {
			forbiddenPosition = Position.InFrontOf;
			++raysWithHit;
		}
		ray.direction = -transform.forward;
		RaycastHit hitBehind;
		if(Physics.Raycast(ray, out hitBehind, 2f, raycastMask, QueryTriggerInteraction.Ignore)) {
			// If both rays hit, Behind overwrites InFrontOf at this point; the block below then
			// decides the result.
			forbiddenPosition = Position.Behind;
			++raysWithHit;
		}
		if(raysWithHit == 2) {
			Position forbidden = Singleton<LevelSettings>.Instance.GetForbiddenPushDirection(iIdentificable.ID);
			if(forbidden != Position.None) {

				forbiddenPosition = forbidden;
				return;
			}
			// Both hits, need to pick the closest
			if(Vector3.SqrMagnitude(origin - hitForward.point) < Vector3.SqrMagnitude(origin - hitBehind.point)) {
				forbiddenPosition = Position.InFrontOf;
			}
			else {
				forbiddenPosition = Position.Behind;
			}
		}
	}
}
