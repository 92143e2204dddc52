using UnityEngine;

/// <summary>
/// Pooled thrown star. Fired at a target it homes onto that target and hits it on arrival; fired
/// without one it flies straight along the given direction and hits the first collider on
/// hitMask in its way, up to maxDistance. A hit calls GetHit on the collider's IMissileReceiver,
/// and stuns what it hit that can be stunned (a robot into its cocoon).
/// The component is enabled while in flight and returns itself to the pool when disabled.
/// </summary>
public class Shuriken : ObjectPoolItem, ITargetingMissile {
	Transform tf;

	public float speed = 20f;
	public float maxDistance = 15f;
	public LayerMask hitMask;

	Transform target;
	Transform owner;
	Vector3 direction;
	float travelled;

	void Awake() {
		tf = transform;
		Singleton<EffectsPool>.Instance.Register(this);
	}

	public void Fire(Vector3 startPosition, Vector3 direction, Transform target, Transform owner) {
		this.target = target;
		Launch(startPosition, direction, owner);
	}

	public void Fire(Vector3 startPosition, Vector3 direction, Transform owner) {
		target = null;
		Launch(startPosition, direction, owner);
	}

	void Launch(Vector3 startPosition, Vector3 direction, Transform owner) {
		this.owner = owner;
		// A zero direction (aim line of no length) falls back to the owner's forward.
		this.direction = direction.sqrMagnitude > 0f ? direction.normalized : (owner != null ? owner.forward : Vector3.forward);
		tf.position = startPosition;
		travelled = 0f;
		enabled = true;
	}

	void Update() {
		float step = speed * Time.deltaTime;
		if (target != null) {
			FlyToTarget(step);
		}
		else {
			FlyStraight(step);
		}
	}

	void OnDisable() {
		target = null;
		owner = null;
		if (Singleton<EffectsPool>.ExistsNoSearch) {
			Singleton<EffectsPool>.Instance.Release(this);
		}
	}

	/// <summary>
	/// Homes at the target's position at its current height, so a moving target is still hit.
	/// </summary>
	void FlyToTarget(float step) {
		Vector3 end = target.position;
		end.y = tf.position.y;
		if (Vector3.Distance(tf.position, end) <= step) {
			tf.position = end;
			Hit(target);
			return;
		}
		tf.position = Vector3.MoveTowards(tf.position, end, step);
	}

	void FlyStraight(float step) {
		RaycastHit hit;
		if (Physics.Raycast(tf.position, direction, out hit, step, hitMask, QueryTriggerInteraction.Collide)
			&& (owner == null || !hit.transform.IsChildOf(owner))) {
			tf.position = hit.point;
			Hit(hit.transform);
			return;
		}
		tf.position += direction * step;
		travelled += step;
		if (travelled >= maxDistance) {
			enabled = false;
		}
	}

	void Hit(Transform hitTransform) {
		IMissileReceiver receiver = hitTransform.GetComponent<IMissileReceiver>();
		if (receiver != null) {
			Singleton<WorldAudioManager>.Instance.PlayImpact(receiver.ImpactSound);
			receiver.GetHit();
		}
		IStun stun = hitTransform.GetComponentInParent<IStun>();
		if (stun != null) {
			stun.Stun();
		}
		enabled = false;
	}
}
